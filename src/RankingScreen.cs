/*
 * Builds the ranking menu from the "ranking" list prefab and five buttons. Each button handler
 * writes a UIMenu.State to the static UIMenuController.menuCursor and then calls nextEvent with a
 * number. The list reports a heart send through a callback that carries a user id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RankingScreen : UIMenu {
    CustomButton playGameButton, inboxButton, heartButton, inviteButton, settingButton;
    GameObject UIBody, rankingUIHeader;

    /// <summary>
    /// Both "UIBody" and "UIHeader" must be in the dictionary, or the indexer throws
    /// KeyNotFoundException. The list's callback is set before StartListAnimation is called.
    /// </summary>
    public RankingScreen (Dictionary<string, GameObject> rankingUI) {
        UIBody = rankingUI ["UIBody"];
        rankingUIHeader = rankingUI ["UIHeader"];
        GameObject go = Object.Instantiate (UIMenuPrefab.GetPrefabMenuList ("ranking")) as GameObject;
        go.transform.parent = UIBody.transform;
        RankingListPart rankingList = go.GetComponentInChildren<RankingListPart> ();
        rankingList.callback = SendHeartButtonOnClick;
        rankingList.StartListAnimation ();
        GameObject.Find ("MenuUIManager").GetComponent<UIAnimationController> ().SetAnimation (UIBody);
        SetButton ();
        GameObject.Find ("MenuUIManager").GetComponent<UIMenuController> ().DeleteWhite ();
    }

    public override void SetScreen () {
        
    }

    /// <summary>
    /// Each Find must match a child of UIBody by name. For a missing child Find returns null, and
    /// the .gameObject access then throws.
    /// </summary>
    void SetButton () {
        playGameButton = UIBody.transform.Find ("btn_stg").gameObject.AddComponent<CustomButton> ();
        heartButton = UIBody.transform.Find ("btn_2").gameObject.AddComponent<CustomButton> ();
        inviteButton = UIBody.transform.Find ("btn_3").gameObject.AddComponent<CustomButton> ();
        inboxButton = UIBody.transform.Find ("btn_4").gameObject.AddComponent<CustomButton> ();
        settingButton = UIBody.transform.Find ("btn_5").gameObject.AddComponent<CustomButton> ();

        // Only the stage button gets its own touch-up sound, sound 2. It leads to the item select
        // dialog with event 0, while the other four buttons use event 1.
        playGameButton.touchUpSound = SoundManager.GetInstance ().GetSoundFileName ((int)Define.UI.Sound.Play);

        playGameButton.OnTouchUp = ItemSelectButtonOnClick;
        playGameButton.animationName = "Ani__UI__touch_btn_circle_1";
        heartButton.OnTouchUp = HeartButtonOnClick;
        heartButton.animationName = "Ani__UI__touch_btn_circle_0";
        inviteButton.OnTouchUp = InviteButtonOnClick;
        inviteButton.animationName = "Ani__UI__touch_btn_circle_0";
        inboxButton.OnTouchUp = InboxButtonOnClick;
        inboxButton.animationName = "Ani__UI__touch_btn_circle_0";
        settingButton.OnTouchUp = SettingButtonOnClick;
        settingButton.animationName = "Ani__UI__touch_btn_circle_0";
    }

    void ItemSelectButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.ITEMSELECT_DIALOG;
        nextEvent (0);
    }

    void PlayGameButtonOnClick () {
        SaveDataManager instance = SaveDataManager.Instance;
        if (!instance.GetClearTutorialFlg ()) {
            UIMenuController.menuCursor = UIMenu.State.TUTORIAL_1;
        } else if (instance.GetHeart () == 0) {
            UIMenuController.menuCursor = UIMenu.State.PLAY_GAME_ERROR;
        } else {
            UIMenuController.menuCursor = UIMenu.State.PLAY_GAME;
        }
        nextEvent (1);
    }

    void HeartButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.HEART_SELECTION;
        nextEvent (1);
    }

    /// <summary>
    /// A guest login is sent to FIVE_TALK_ERROR instead of INVITE_LIST, and both paths use event 1.
    /// </summary>
    void InviteButtonOnClick () {
        if (LoginController.GetInstances ().isGuest ()) {
            UIMenuController.menuCursor = UIMenu.State.FIVE_TALK_ERROR;
        } else {
            UIMenuController.menuCursor = UIMenu.State.INVITE_LIST;
        }
        nextEvent (1);
    }

    void InboxButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX;
        nextEvent (1);
    }

    void SettingButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.SETTING;
        nextEvent (1);
    }

    /// <summary>
    /// The ranking list calls this with the chosen player's id. DicSafeInput.Append stores the id
    /// in parameter under "gameUserId" before the move to RANKING_SEND is fired with event 0.
    /// </summary>
    void SendHeartButtonOnClick (string id) {
        UIMenuController.menuCursor = UIMenu.State.RANKING_SEND;
        parameter = DicSafeInput.Append (parameter, "gameUserId", id);
        nextEvent (0);
    }
}
