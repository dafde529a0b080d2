/*
 * Builds the scrolling message list in a coroutine. It fetches message data, filters it by date,
 * instantiates one prefab per entry chosen by type, stacks the rows 2 units apart and attaches a
 * MessageBoxItem to each row's "00" child. The first six rows appear 0.2 s apart, and later rows
 * have their Animator disabled. Afterwards it adds a CustomScrollView to the parent, using the
 * same bounds as the rows' ListButtons, and sets how far the list can scroll. Row taps travel from
 * each item's callback through SendCallback to this object's callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

public class MessageBoxListPart : MonoBehaviour {

    public delegate void Callback( string  i, string  type);
    public Callback callback;

    private GameObject[] rankItem;
    private static Dictionary<String, int> st;
    private int showListItemMax = 5;
    /// <summary>
    /// Static, so it is shared by every instance and overwritten on each build.
    /// </summary>
    private static int rankSum = 6;

	void Start () {

    }

    public void StartListAnimation()
    {
        StartCoroutine("ShowRankingAnimation");
    }

    IEnumerator ShowRankingAnimation()
    {
        Log.D("MessageBoxListPart -- ShowRankingAnimation");
        List<MessageList> messageList = ResultDataManager.GetInstances.GetMessageListData();
        Log.D("---> GetMessageListData()");
        List<MessageList> data = ResultDataManager.GetInstances.GetDateDataFilter(messageList);
        Log.D("---> after list");

        float maxScrollView = 0;
        if (data != null && data.Count > 0){
            rankSum = data.Count;
            Log.D("rankSum = " + rankSum);
            rankItem = new GameObject[rankSum];
            for (int i=0; i<rankSum;i++) {
                Log.D("i = " + i);
                // Entries with a null or empty type leave a null slot, but they still count in
                // rankSum and still take their position index.
                if (data[i].type != null && data[i].type != String.Empty)
                {
                    rankItem[i] = Instantiate(GetMessagePrefab(data[i].type)) as GameObject;
                    rankItem[i].transform.parent = transform;
                    // Places row i at 6 - 2i above the prefab's local y, so row 0 is at +6 and row
                    // 3 is at 0, with z fixed at 1.
                    rankItem[i].transform.position = new Vector3(rankItem[i].transform.localPosition.x, rankItem[i].transform.localPosition.y + 6 - i * 2, 1);

                    for (int count = 0; count < rankItem[i].transform.childCount; count++)
                    {
                        // Only direct children move to the RankBox layer.
                        rankItem[i].transform.GetChild(count).gameObject.layer = LayerMask.NameToLayer("RankBox");
                    }

                    if (i < 6)
                    {
                        // The wait comes before SetData, so each row's content is filled after its
                        // delay.
                        yield return new WaitForSeconds(0.2f);
                    }
                    else
                    {
                        // Only the first six rows animate in.
                        rankItem[i].GetComponent<Animator>().enabled = false;
                    }

                    string itemName = "message_" + (i + 1);
                    GameObject listbox = rankItem[i].transform.FindChild("00").gameObject;
                    Log.D("listbox:" + listbox.name);
                    listbox.name = itemName;
                    MessageBoxItem item = listbox.AddComponent<MessageBoxItem>();
                    item.SetData(i, data[i]);
                    {
                        item.callback = SendCallback;
                    }
                }
            }
        }
        else
        {
            rankSum = 0;
            // With no messages, the "btn" object under the grandparent is hidden.
            GameObject get_reward_btn = transform.parent.parent.Find("btn").gameObject;
            get_reward_btn.SetActive(false);
        }
		
        if (rankSum > showListItemMax)
        {
            // Example: local y 0 with 8 rows gives 0 + 16 - 10 = 6, which is 2 units for each row
            // beyond five. With five rows or fewer the bound equals the current y, so there is no
            // scroll range.
            maxScrollView = transform.localPosition.y + rankSum*2 - 2*showListItemMax;
        }
        else
        {
            maxScrollView = transform.localPosition.y;
        }

        // Each StartListAnimation call adds another CustomScrollView to the parent.
        CustomScrollView scroll = transform.parent.gameObject.AddComponent<CustomScrollView>();
        
        scroll.isLimited = true;
        scroll.Left = -6.0f;
        scroll.Right = 6.0f;
        scroll.Top = 8.3f;
        scroll.Bottom = -4.0f;
        scroll.SetContainer(gameObject);
        scroll.maxLowerBound = maxScrollView;
    }

    void SendCallback (string i, string type)
    {
        callback(i,type);
    }

    /// <summary>
    /// Maps each type to a prefab index. Any other type gives null.
    /// </summary>
    private GameObject  GetMessagePrefab(string  type)
    {
        GameObject result = null;

        switch (type)
        {
        case "advertising":
            result = UIMenuPrefab.GetPrefabMessageBoxItem(3);
            break;
        case "invitation":
            result = UIMenuPrefab.GetPrefabMessageBoxItem(2);
            break;
        case "present":
            result = UIMenuPrefab.GetPrefabMessageBoxItem(1);
            break;
        case "request":
            result = UIMenuPrefab.GetPrefabMessageBoxItem(0);
            break;
        }

        return result;
    }

}
