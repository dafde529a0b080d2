/*
 * Builds a vertical list of heart-exchange rows from the user's heart data, revealing them one at
 * a time, then wraps the list in a scroll view. The coroutine started by StartListAnimation
 * creates one prefab per entry and attaches a SendHeartItem to it. Each item's callback is
 * forwarded through SendCallback to this component's public callback. The scroll view's lower
 * bound depends on how many rows exceed the visible count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SendHeartListPart : MonoBehaviour {

	GameObject[] rankItem;
	int showListItemMax = 5;
	static int rankSum = 12;
	private GameObject rankListPrefab = UIMenuPrefab.GetPrefabHeartList();
	public Callback callback;
	public delegate void Callback(string i);


	// Use this for initialization
	void Start () {
	}
	
	//アニメーション開始
	public void StartListAnimation(){
		StartCoroutine("ShowHeartItemAnimation");
	}

	//リストアイテム表示遅延処理
	IEnumerator ShowHeartItemAnimation(){	
		//ハートリスト生成
		ResultDataManager resultManager = ResultDataManager.GetInstances;
		FivetalkUserData user = resultManager.GetFiveTalkUserData();
		float maxScrollView = 0f;
		rankSum = 0;
		if (user.display_name != null){
			List<FivetalkUserData> data = resultManager.GetFiveTalkHeart();
			if (data != null) {
				rankSum = data.Count;
				rankItem = new GameObject[rankSum];
				for (int i = 0; i < rankSum; i++) {

					rankItem [i] = Instantiate (rankListPrefab) as GameObject;
					rankItem [i].transform.parent = transform;
					// Rows are spaced 2 units apart downward, so row 0 sits at +6 and row 3 at 0.
					rankItem [i].transform.position = new Vector3 (rankItem [i].transform.localPosition.x, rankItem [i].transform.localPosition.y + 6 - i * 2, 1);

					//生成したオブジェクトのレイヤー設定
					for (int j = 0; j < rankItem[i].transform.childCount; j++) {
						rankItem [i].transform.GetChild (j).gameObject.layer = LayerMask.NameToLayer ("RankBox");
					}

					// Only the first six rows animate, each pausing 0.2 seconds; later rows appear
					// at once.
					if (i < 6) {
						yield return new WaitForSeconds (0.2f);
					} else {
						//7件目以降はアニメーションを無効化
						rankItem [i].GetComponent<Animator> ().enabled = false;			
					}

					//アニメ終了後、コンポーネント追加
					string itemName = "heart_" + (i + 1);
					// Renaming the prefab's "00" child, for example to "heart_1" when i is 0, lets
					// the next two lookups find it.
					rankItem [i].transform.FindChild ("00").gameObject.name = itemName;
					rankItem [i].transform.FindChild (itemName).gameObject.AddComponent<SendHeartItem> ()
					.SetData (i, data [i]);
					rankItem [i].transform.FindChild (itemName).gameObject.GetComponent<SendHeartItem> ().callback = SendCallback;
				}
			}
		}

		//ListViewを使う
		if (rankSum > showListItemMax) {
			// For example, 8 rows with 5 visible give (8 - 5) * 2 = 6, one row spacing per hidden
			// row.
			maxScrollView = (rankSum - showListItemMax) * 2;
		} else {
			maxScrollView = this.transform.localPosition.y;
		}
		CustomScrollView customScrollView = transform.parent.gameObject.AddComponent<CustomScrollView>();
		customScrollView.isLimited = true;
		customScrollView.Left = -6f;
		customScrollView.Right = 6f;
		customScrollView.Top = 8.3f;
		customScrollView.Bottom = -4f;
		customScrollView.SetContainer (gameObject);
		customScrollView.maxLowerBound = maxScrollView;
		
	}

	//サーバーにハート交換リクエスト送信
	void SendCallback(string i){
		callback(i);
	}
}
