/*
 * Builds the invite list inside a coroutine. Each address-book entry that is not in the cached
 * invited list and has an empty GameUserID gets an instantiated row prefab with an InvitationItem
 * attached. Rows stack downward, and the first ones animate in with a short pause each. Once all
 * rows are placed, a CustomScrollView is added to the parent with a lower bound sized to the row
 * count. Row touches are forwarded through callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InvitationListPart : MonoBehaviour
{
    public delegate void Callback(string i);

    public Callback callback;
    private int showListItemMax = 5;
    /// <summary>
    /// Static, so every instance shares the last address count.
    /// </summary>
    private static int rankSum = 0;
    private GameObject[] rankItem;
    private GameObject rankListPrefab = UIMenuPrefab.GetPrefabInvitation();
    
    public void StartListAnimation()
    {
        StartCoroutine("ShowInvitationItemAnimation");
    }

    IEnumerator ShowInvitationItemAnimation()
    {
		//Invited List
        string inviteFile = Common.Cache.ReadInvitedList();
        string[] invited = inviteFile.Split( Common.Cache.Separator );
		float maxScrollView = 0.0f;
		int j = 0;

		if( Common.Cache.FivetalkData != null && Common.Cache.FivetalkData.Address != null){
            rankSum = Common.Cache.FivetalkData.Address.Count;
            // Indexed by address position, so slots for skipped entries stay null.
            rankItem = new GameObject[rankSum];
            for (int i = 0; i < rankSum; i++)
            {
				FivetalkDataMap.AddressMap aFivetalkUser = Common.Cache.FivetalkData.Address[i];
                if ( -1 == System.Array.IndexOf( invited, aFivetalkUser.FollowerFivetalkUserID ) && aFivetalkUser.GameUserID.Equals(string.Empty) ) {
		            rankItem[i] = ((GameObject) Instantiate(rankListPrefab));
                    rankItem[i].transform.parent = transform;
                    Vector3 pos = rankItem[i].transform.localPosition;
		            // Rows sit 2 units apart, starting 6 above the prefab's y. For example, j = 0
		            // gives +6 and j = 2 gives +2.
		            rankItem[i].transform.position = new Vector3(pos.x, pos.y + 6.0f - j * 2.0f, 1);
		            for (int k = 0; k < rankItem[i].transform.childCount; k++)
		            {
		                rankItem[i].transform.GetChild(k).gameObject.layer = LayerMask.NameToLayer("RankBox");
		            }

                    // The test uses the address index i, not the row count j. Rows past it appear
                    // at once with their animator off.
                    if(i < 7) {
		                yield return new WaitForSeconds(0.2f);
		            } else {
		                rankItem[i].GetComponent<Animator>().enabled = false;
		            }

		            string itemName = "invite_" + (i+1);
		            // Renaming the "00" child is what lets the FindChild below locate it.
		            rankItem[i].transform.FindChild("00").gameObject.name = itemName;

                    InvitationItem invitationItem = rankItem[i].transform.FindChild(itemName).gameObject.AddComponent<InvitationItem>();
                    
                    invitationItem.SetFivetalkUser(i, aFivetalkUser);
		            invitationItem.callback = SendCallback;

					j++;
                }
            }

        }

        // Only rows beyond five add scroll range, so 8 rows give (8 - 5) * 2 = 6.
        if (j > showListItemMax)
        {
            maxScrollView = (j - showListItemMax) * 2.0f;
        }
        else {
            maxScrollView = transform.localPosition.y;
        }
        // Added only after the loop finishes, so scrolling is unavailable while rows are still
        // appearing.
        CustomScrollView customScrollView = transform.parent.gameObject.AddComponent<CustomScrollView>();
        customScrollView.isLimited = true;
        customScrollView.Left = -6.0f;
        customScrollView.Right = 6.0f;
        customScrollView.Top = 8.3f;
        customScrollView.Bottom = -4.0f;
        customScrollView.SetContainer(gameObject);
        customScrollView.maxLowerBound = maxScrollView;
    }

    private void SendCallback(string i)
    {
        callback(i);
    }
}
