/*
 * Shows one list row for the current menu state after a delay. ShowItem stores the row's
 * parameters and starts a coroutine that picks a prefab from UIMenuController.menuCursor,
 * instantiates it under this object and attaches a data component to its "00" child. SetComponent
 * turns the "gameUserId" or "messageId" parameter into an index into the matching
 * ResultDataManager list, so both switches depend on the same state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SingleItem : MonoBehaviour
{
	Dictionary<string,string> parameter;

	public void ShowItem (float delay, Dictionary<string,string> parameter)
	{
		Log.D ("SingleItem - ShowItem");
		this.parameter = parameter;
		StartCoroutine ("ShowItemAnimation", delay);
	}

	//リストアイテム表示遅延処理
	IEnumerator ShowItemAnimation (float delay)
	{
		yield return new WaitForSeconds (delay);

		GameObject objectItemPrefab = GetItemPrefab ();

		// States not handled in GetItemPrefab yield null, so no row is created.
		if (objectItemPrefab != null) {
			GameObject objectItem = Instantiate (objectItemPrefab) as GameObject;
			objectItem.transform.parent = transform;
			objectItem.transform.localScale = Vector3.one;
			objectItem.transform.localPosition = new Vector3 (0, 5, 0);
			// The prefab needs a direct child named "00"; components are attached before the
			// layers are reset.
			SetComponent (objectItem.transform.FindChild ("00").gameObject);

			//生成したオブジェクトのレイヤー設定
			for (int i = 0; i < objectItem.transform.childCount; i++) {
				// Only direct children are moved to the Default layer; deeper descendants keep
				// theirs.
				objectItem.transform.GetChild (i).gameObject.layer = LayerMask.NameToLayer ("Default");
			}
		}
	}

	//UIMenuControllerで指定されているUIMenu.Stateからプレハブを取得
	GameObject GetItemPrefab ()
	{
		GameObject objectItem = null;
		switch (UIMenuController.menuCursor) {
		case UIMenu.State.RANKING_SEND:
			objectItem = UIMenuPrefab.GetPrefabRanking ();
			break;
		case UIMenu.State.INVITE_SEND:
			objectItem = UIMenuPrefab.GetPrefabInvitation ();
			break;
		case UIMenu.State.HEART_SEND:
			objectItem = UIMenuPrefab.GetPrefabHeartList ();
			break;
		case UIMenu.State.MESSAGEBOX_ADVERT:
			objectItem = UIMenuPrefab.GetPrefabMessageBoxItem (3);
			break;
		case UIMenu.State.MESSAGEBOX_HEART:
			objectItem = UIMenuPrefab.GetPrefabMessageBoxItem (1);
			break;
		case UIMenu.State.MESSAGEBOX_INVITATION:
			objectItem = UIMenuPrefab.GetPrefabMessageBoxItem (2);
			break;
		case UIMenu.State.MESSAGEBOX_SEND:
			objectItem = UIMenuPrefab.GetPrefabMessageBoxItem (0);
			break;
		}
		return objectItem;
	}

	//コンポーネントを追加
	void SetComponent (GameObject objectItem)
	{	
		ResultDataManager resultManager = ResultDataManager.GetInstances;

		string id = string.Empty;
		if (parameter.ContainsKey ("gameUserId")) {
			id = parameter ["gameUserId"];
		} else if (parameter.ContainsKey ("messageId")) {
			id = parameter ["messageId"];
		}

		// Stays -1 when neither key holds text, and "gameUserId" wins when both exist; int.Parse
		// throws on non-numeric ids, while "12" gives 12.
		int index = -1;
		if (!string.IsNullOrEmpty (id)) {
			index = int.Parse (id);
		}

		string user_key = string.Empty;

		switch (UIMenuController.menuCursor) {
		case UIMenu.State.RANKING_SEND:
			PersonalData personalData = resultManager.GetRankingData () [index];
			objectItem.AddComponent<RankingListItem> ().SetData (index, personalData);
			break;
		case UIMenu.State.INVITE_SEND:
			// The invited user is found through the cached invite id, not the parameter; the index
			// is only passed along.
			user_key = Common.Cache.Invite.UserID;
			FivetalkDataMap.AddressMap map = Common.Cache.GetFivetalkUser (user_key);
			// A missing user is only logged; the null map is still handed to InvitationItem.
			if (map == null) {
				Debug.Log ("null desu");
			}
			objectItem.AddComponent<InvitationItem> ().SetFivetalkUser (index, map);
			break;
		case UIMenu.State.HEART_SEND:
			FivetalkUserData fiveData = resultManager.GetFiveTalkHeart () [index];
			objectItem.AddComponent<SendHeartItem> ().SetData (index, fiveData);
			break;
		// All message box states share one data list and differ only in the prefab variant chosen
		// earlier.
		case UIMenu.State.MESSAGEBOX_SEND:
		case UIMenu.State.MESSAGEBOX_HEART:
		case UIMenu.State.MESSAGEBOX_INVITATION:
		case UIMenu.State.MESSAGEBOX_ADVERT:
			MessageList messageData = resultManager.GetMessageListData () [index];
			objectItem.AddComponent<MessageBoxItem> ().SetData (index, messageData);
			break;
		}
	}
}
