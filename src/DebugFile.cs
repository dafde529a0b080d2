/*
 * Loads the player's saved status from an XML file next to the game data when the scene starts,
 * and logs a message if that load yields null. It also holds a sample ranking payload as a JSON
 * string constant and a small coroutine helper that runs an action after a delay. Start is the
 * only code path that runs on its own; the other methods run only if called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DebugFile : MonoBehaviour
{
    //local ranking data
    private const string ranking1 = "{\"0\":{\"game_user_id\":\"20150325143318SAMPLE01\",\"week_id\":\"14\",\"score\":\"39062\",\"updated_at\":\"2015-03-30 17:17:30\",\"five_talk_user_id\":\"user.sample00000000000000000000000000000001\",\"five_talk_display_name\":\"SampleUserA\",\"five_talk_image_url\":\"https:\\/\\/avatars.example\\/data\\/v1\\/profile_avatar\\/?user=user.sample00000000000000000000000000000001\"},\"1\":{\"game_user_id\":\"20150226175515SAMPLE02\",\"week_id\":\"14\",\"score\":\"12305\",\"updated_at\":\"2015-03-30 11:39:45\",\"five_talk_user_id\":\"user.sample00000000000000000000000000000002\",\"five_talk_display_name\":\"Isw11f\\u30c7\\u30d0\\u30c3\\u30b0\\uff83\\uff9e\\uff8a\\uff9e\\uff6f\\uff78\\uff9e\",\"five_talk_image_url\":\"https:\\/\\/avatars.example\\/data\\/v1\\/profile_avatar\\/?user=user.sample00000000000000000000000000000002\"},\"2\":{\"game_user_id\":\"20150330153604SAMPLE03\",\"week_id\":\"14\",\"score\":\"7220\",\"updated_at\":\"2015-03-30 18:30:45\",\"five_talk_user_id\":\"user.sample00000000000000000000000000000003\",\"five_talk_display_name\":\"iOSSampleUserC\",\"five_talk_image_url\":\"https:\\/\\/avatars.example\\/data\\/v1\\/profile_avatar\\/?user=user.sample00000000000000000000000000000003\"},\"my_ranking_score\":{\"game_user_id\":\"20150330154804SAMPLE04\",\"week_id\":\"14\",\"score\":\"8360\",\"updated_at\":\"2015-03-30 17:27:11\",\"five_talk_user_id\":\"user.sample00000000000000000000000000000004\",\"five_talk_display_name\":\"SampleUserC\",\"five_talk_image_url\":\"https:\\/\\/avatars.example\\/data\\/v1\\/profile_avatar\\/?user=user.sample00000000000000000000000000000004\"}}";

    public RankingDataMap RankingData;

    public PlayerStatus Player;

    void Start()
    {
        // Application.dataPath is the game's data folder, so the file is read from next to the
        // built data, not from a per-user save location.
        var path = Application.dataPath + "/player.xml";
        // XmlUtility.Deserialize receives the full file path and fills Player with the result.
        Player = XmlUtility.Deserialize<PlayerStatus>(path);
        // A null result is only logged and Player stays null, so any later reader of Player has to
        // handle that case itself.
        if (Player == null)
        {
            Debug.Log("null desu");
        }
    }

    void Update()
    {
       
    }

    /// <summary>
    /// Wait for タッチ for 時間.
    /// </summary>
    /// <param name="seconds">Seconds.</param>
    void WaitForSecondsOrTouch(float seconds)
    {
        // Starts the Wait coroutine with an empty action and a fixed delay of 2.
        StartCoroutine(Wait(() => 
        {
        }, 2));
    }

    /// <summary>
    /// 待ち.
    /// </summary>
    /// <returns>The wait.</returns>
    /// <param name="action">Action.</param>
    /// <param name="waitTime">Wait time.</param>
    IEnumerator Wait(Action action, float waitTime)
    {
        // WaitForSeconds uses scaled game time, so the delay stretches if Time.timeScale is
        // lowered.
        yield return new WaitForSeconds(waitTime);
        // The action runs once, on the first frame after the wait ends.
        action();
    }
}
