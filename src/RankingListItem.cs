/*
 * Fills one ranking row from PersonalData: name, thumbnail, rank number, score and a background
 * sprite based on rank. It configures the parent's ListButton so that a tap sends a heart through
 * callback with the row index. Sending is disabled for the player's own row and for users whose
 * recorded last-send date equals today; in that case the collider is turned off and the heart is
 * hidden. On the player's own row the score shown is the larger of the server score and the local
 * high score. Ranks beyond MAX_RANK show an out-of-rank marker instead of a number.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class RankingListItem : MonoBehaviour {

    public delegate void Callback(string  id);
    public Callback callback;

    private string id;
    private CustomButton sendHeartButton;
    /// <summary>
    /// Ranks 1 through 30 get a drawn number.
    /// </summary>
    private int MAX_RANK = 30;

	void Start () {
	}
    
    public void SetData(int i, PersonalData data)
    {
        GameObject parent = gameObject.transform.parent.gameObject;
        bool isSendable = true;
        // rank is 1-based, so index 0 is rank 1.
        int rank = i + 1;
        string ownGameUserId = UserNetworkSaveData.GetInstance.GetGameUserId();
        
        // Clears the prefab's sprites before MenuNumbering draws into these objects.
        parent.transform.FindChild("num").GetComponent<SpriteRenderer>().sprite =null;
        parent.transform.FindChild("score").GetComponent<SpriteRenderer>().sprite = null;
        
        ListButton list = gameObject.transform.parent.GetComponent<ListButton>();
        list.isLimited = true;
        list.Left = -5.0f;
        list.Right = 5.0f;
        list.Top = 7.5f;
        list.Bottom = -0.8f;
		list.OnTouchUp = SendHeartButtonOnClick;
        list.animationName = "Ani__UI__touch_btn_square_2";
        list.touchUpAnimator = parent.transform.FindChild("00__touch").gameObject.GetComponent<Animator>();
        
        gameObject.GetComponent<SpriteRenderer>().sprite = GetRankSprite(i);
        
        //名前をセットする
        string nameText = data.five_talk_display_name;
        TextMesh tm = parent.transform.FindChild("name").GetComponent<TextMesh>();
        float fRatio = FontPixel.GetScrollFontRatio(tm);
        // The ratio multiplies the prefab's current scale, with no reset to 1 first.
        parent.transform.FindChild("name").localScale = parent.transform.FindChild("name").localScale*fRatio;
        if (nameText != null && nameText != string.Empty && nameText != "null")
        {
            if (nameText.Length > Define.Max.NameLength)
            {
                nameText = nameText.Substring(0, Define.Max.NameLength) + "...";
            }
            tm.text = nameText;
        }

        //ここでプロフィール画像を取得する。
        string thumText = data.five_talk_image_url;
        if (thumText != null && thumText != string.Empty)
        {
            LoadImageClass load = parent.transform.FindChild("thum").gameObject.AddComponent<LoadImageClass>();
            load.LoadImage(thumText);
        }
        
        //ここで点数をセットする。
        int scoreInt = data.score;
        
        //自分自身の氏名をタッチしてもハートを大切に出来ないようにする。
        if (data.game_user_id.Equals(ownGameUserId))
        {
            Log.D("data.game_user_id.Equals(ownGameUserId)");
            
            SaveDataManager manager = SaveDataManager.Instance;
            // Example: server score 1200 and local high score 1500 shows 1500.
            if (manager.GetHighScores() > scoreInt)
            {
                scoreInt = manager.GetHighScores();
            }
	            
            isSendable = false;
            
            // Own row at rank 31 shows "out_of_rank" and hides "num".
            if (rank > MAX_RANK)
            {
                parent.transform.FindChild("out_of_rank").gameObject.SetActive(true);
                parent.transform.FindChild("num").gameObject.SetActive(false);
            }
        }
        else if (ResultDataManager.GetInstances.GetLastSendDate().ContainsKey(data.five_talk_user_id))
        {
            Log.D("ResultDataManager.GetInstances.GetLastSendDate().ContainsKey(data.five_talk_user_id)");
            
            // The last-send lookup is keyed by five_talk_user_id, while the own-row test uses
            // game_user_id. The stored date must exactly equal DateClass's today string.
            string lastSendDate = ResultDataManager.GetInstances.GetLastSendDate()[data.five_talk_user_id];
            Log.D("Log data last Send" + lastSendDate);
            Log.D("Get Today Data " + DateClass.GetTodayDate());  
            if (lastSendDate.Equals(DateClass.GetTodayDate()))
            {
                isSendable = false;
            }
        }
        else
        {
            Log.D("no Data found");
        }
        
        if (rank <= MAX_RANK)
        {
            // Rows past rank 30 get no number drawn.
            MenuNumbering.ShowNumber(parent.transform.FindChild("num").gameObject, (i+1));
        }
        // MenuNumbering's color and mode are static and are set only after the rank number is
        // drawn. They remain set for later ShowNumber calls.
        MenuNumbering.color = new Color(0.49411765f, 0.54901963f, 0.5529412f, 1f);
        MenuNumbering.mode = 1;
        MenuNumbering.ShowNumber(parent.transform.FindChild("score").gameObject, scoreInt);
        
        
        // もうオクったひとはTouchできないように
        if (isSendable == true)
        {
        }
        else
        {
            // ListButton.GetHit raycasts against 2D colliders, so disabling this BoxCollider2D
            // stops taps on the row.
            BoxCollider2D bc = list.gameObject.GetComponent<BoxCollider2D>();
            bc.enabled = false;
            parent.transform.FindChild("heart").gameObject.SetActive(false);
        }
        
        //アニメーションをはじめるタイミングを指定
        parent.GetComponent<Animator>().speed = 1.0f;
        
        // The tap reports the row index, e.g. "0" for rank 1.
        id = string.Empty + i;

        StartCoroutine("ShowName");
    }

    IEnumerator ShowName()
    {
        yield return new WaitForSeconds(0.3f);
        gameObject.transform.parent.gameObject.transform.FindChild("name").gameObject.SetActive(true);
    }

    Sprite GetRankSprite (int i)
    {
        Sprite sprite = null;
        // Ranks 1 to 3 use base sprites 1 to 3, and all others share base sprite 0.
        if (i < 3) {
            sprite = UIMenuImage.GetSpriteByName("ui_1__name_base_"+(i+1));
            return sprite;
        } else {
            sprite = UIMenuImage.GetSpriteByName("ui_1__name_base_0");
            return sprite;
        }
    }

	void SendHeartButtonOnClick()
	{
		Debug.LogError("SendHeartButtonOnClick");
        // callback is invoked without a null check, so it must be assigned before a tap.
        callback(id);
	}

}
