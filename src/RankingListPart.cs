/*
 * Builds the ranking list in a coroutine. With ranking data, it instantiates one frozen ranking
 * prefab per entry, stacks the rows 2 units apart, staggers the first five with 0.2 s waits and
 * attaches a RankingListItem to each row's "00" child. With null data it builds a single row for
 * the player from the local high score and game user id, with the heart hidden. In both cases it
 * then adds a CustomScrollView to the parent, sets its bounds and scroll limits, and relays row
 * taps through SendCallback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankingListPart : MonoBehaviour {

    public delegate void Callback(string  id);
    public Callback callback;

    private GameObject[] rankItem;
    /// <summary>
    /// Fetched once per component instance, when the component is created.
    /// </summary>
    private GameObject rankListPrefab = UIMenuPrefab.GetPrefabRanking();
    /// <summary>
    /// Static, so it is shared by every instance and replaced on each build.
    /// </summary>
    private static int rankSum = 8;
    private int showListItemMax = 3;

	void Start () {
	}

    public void StartListAnimation()
    {
        StartCoroutine("ShowRankingAnimation");
    }

    IEnumerator ShowRankingAnimation()
    {
        Log.D("class RankingListPart - ShowRankingAnimation()");
        List<PersonalData> data = ResultDataManager.GetInstances.GetRankingData();
        Log.D("1");
        float maxScrollView = 0;
        // A non-null empty list builds no rows, but a scroll view is still added.
        if(data != null)
        {
            Log.D("-> ResultDataManager.GetInstances.GetRankingData()");
            rankSum = data.Count;
            rankItem = new GameObject[rankSum];
            for (int i=0; i<rankSum;i++) {
                rankItem[i] = Instantiate (rankListPrefab) as GameObject;

                Animator anim = rankItem[i].GetComponent<Animator>();

                // Frozen until RankingListItem.SetData sets the speed back to 1.
                anim.speed = 0;

                Transform t = rankItem[i].transform;
                t.parent = gameObject.transform;
                t.position = new Vector3 (t.localPosition.x, t.localPosition.y + 6 - i * 2, 1);

                for (int count=0; count<t.childCount; count++)
                {
                    t.GetChild(count).gameObject.layer = LayerMask.NameToLayer("RankBox");
                }

                if (i < 5)
                {
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    // From index 5 on the animator is disabled, so resetting the speed later has
                    // no visible effect.
                    anim.enabled = false;
                }

                GameObject rankingList = rankItem [i].transform.FindChild ("00").gameObject;
                rankingList.name = "rank_" + (i + 1);
                // The name rank_N uses the 1-based rank.
                RankingListItem item = rankingList.AddComponent<RankingListItem> ();
                item.SetData (i, data[i]);
                item.callback = SendCallback;
            }

            Transform t1 = gameObject.transform;
            if (rankSum > showListItemMax)
            {
                // Example: 8 rows with 3 visible gives (8 - 3) * 2 = 10. With 3 or fewer rows, the
                // limit is the container's local y.
                maxScrollView = (rankSum - showListItemMax) * 2;
            }
            else
            {
                maxScrollView = t1.localPosition.y;
            }
            
            CustomScrollView scroll = t1.parent.gameObject.AddComponent<CustomScrollView>();
            
            scroll.isLimited = true;
            scroll.Left = -5.0f;
            scroll.Right = 5.0f;
            scroll.Top = 7.5f;
            scroll.Bottom = -0.8f;
            scroll.SetContainer(gameObject);
            // The upper bound uses the container's world y.
            scroll.recUpperBound = t1.position.y;
            // The two showListItemMax terms cancel, so this equals the container's local y.
            scroll.recLowerBound = t1.localPosition.y + showListItemMax*2 - showListItemMax*2;
            scroll.maxLowerBound = maxScrollView;
        }
        else
        {
            Log.D("-> ResultDataManager.GetInstances.GetRankingData() = null");
            int itemCount = 1;
            rankSum = itemCount;

            rankItem = new GameObject[itemCount];
            for (int i=0; i<itemCount;i++) {
                rankItem[i] = Instantiate (rankListPrefab) as GameObject;
                
                Animator anim = rankItem[i].GetComponent<Animator>();
                
                anim.speed = 0;

                Transform t = rankItem[i].transform;
                t.parent = gameObject.transform;
                t.position = new Vector3 (t.localPosition.x, t.localPosition.y + 6 - i * 2, 1);

                for (int count=0; count<t.childCount; count++)
                {
                    t.GetChild(count).gameObject.layer = LayerMask.NameToLayer("RankBox");
                }

                if (i < 5)
                {
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    anim.enabled = false;
                }
                
                // Stands in for the player's own entry when no ranking was returned.
                PersonalData myPersonal = new PersonalData();

                LoginController login = LoginController.GetInstances();
                // Only a logged-in non-guest player gets "No Name". Otherwise the name stays at
                // PersonalData's default.
                if (login.isGuest() == false && login.IsLogin() == true)
                {
                    Log.D("-> !LoginController.GetInstances().isGuest() && LoginController.GetInstances().IsLogin()");
	                Log.D("-> set No Name");
                    myPersonal.five_talk_display_name = "No Name";
                }
                myPersonal.five_talk_image_url = null;
                myPersonal.score = SaveDataManager.Instance.GetHighScores();
                // The game user id matches the player's own id, so SetData treats this as the
                // player's row and disables sending.
                myPersonal.game_user_id = UserNetworkSaveData.GetInstance.GetGameUserId();
                
                GameObject rankingList = rankItem [i].transform.FindChild ("00").gameObject;
                rankingList.name = "rank_" + (i + 1);
                RankingListItem item = rankingList.AddComponent<RankingListItem> ();
                item.SetData (i, myPersonal);
                item.callback = SendCallback;
                // Hides the heart directly on this row as well.
                rankItem[i].transform.FindChild("heart").gameObject.SetActive(false);
            }
            
            Transform t1 = gameObject.transform;
            if (rankSum > showListItemMax)
            {
                maxScrollView = (rankSum - showListItemMax) * 2;
            }
            else
            {
                maxScrollView = t1.localPosition.y;
            }
            
            CustomScrollView scroll = t1.parent.gameObject.AddComponent<CustomScrollView>();
            scroll.SetContainer(gameObject);
            scroll.isLimited = true;
            scroll.Left = -5.0f;
            scroll.Right = 5.0f;
            scroll.Top = 7.5f;
            scroll.Bottom = -0.8f;
            scroll.recUpperBound = t1.position.y;
            scroll.recLowerBound = t1.localPosition.y + showListItemMax*2 - showListItemMax*2;
            scroll.maxLowerBound = maxScrollView;
        }
        // Reached after either branch finishes building.
        Log.D("2");
    }

    void SendCallback (string id)
    {
        callback(id);
    }

}
