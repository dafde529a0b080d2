/*
 * Builds the settings menu. Four buttons open the how-to-play, agreement, privacy and tokutei
 * pages, back returns to RANKING_MENU with event 1, and two switches toggle music and sound
 * effects. bgmFlag and seFlag are loaded from SaveDataManager, flipped by the switches, saved on
 * every tap and mirrored in each switch's sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingScreen : UIMenu {
    CustomButton howToPlayButton, privacyButton, agreementButton, tokuteiButton, switchBgm, switchSE, backButton;
    /// <summary>
    /// Flag 1 means off and shows the off sprite, while 0 means on.
    /// </summary>
    int bgmFlag, seFlag;
    string buttonSpriteOn = "ui_5__swich_on", buttonSpriteOff = "ui_5__swich_off";

    public SettingScreen (Dictionary<string, GameObject> UIObject) {
        GameObject UIBody = UIObject ["UIBody"];
        // The seven children of UIBody are found by name. "btn_1" is the agreement button and
        // "btn_2" the privacy one, so the child numbers do not follow the handler order.
        switchBgm = UIBody.transform.Find ("swich_bgm").gameObject.AddComponent<CustomButton> ();
        switchSE = UIBody.transform.Find ("swich_se").gameObject.AddComponent<CustomButton> ();
        howToPlayButton = UIBody.transform.Find ("btn_0").gameObject.AddComponent<CustomButton> ();
        privacyButton = UIBody.transform.Find ("btn_2").gameObject.AddComponent<CustomButton> ();
        tokuteiButton = UIBody.transform.Find ("btn_3").gameObject.AddComponent<CustomButton> ();
        agreementButton = UIBody.transform.Find ("btn_1").gameObject.AddComponent<CustomButton> ();
        backButton = UIBody.transform.Find ("back").gameObject.AddComponent<CustomButton> ();

        switchSE.multitouch = true;
        switchBgm.multitouch = true;

        bgmFlag = SaveDataManager.Instance.GetBgmSetting ();
        seFlag = SaveDataManager.Instance.GetSeSetting ();

        // Only the off state is drawn here. At 0, the switch keeps the sprite its prefab came
        // with.
        if (bgmFlag == 1) {
            switchBgm.GetComponent<SpriteRenderer> ().sprite = UIMenuImage.GetSpriteByName (buttonSpriteOff);
        }
        if (seFlag == 1) {
            switchSE.GetComponent<SpriteRenderer> ().sprite = UIMenuImage.GetSpriteByName (buttonSpriteOff);
        }

        // The back button plays sound 1 on release, like the back button of the send confirmation.
        backButton.touchUpSound = SoundManager.GetInstance ().GetSoundFileName (SoundList.BUTTON2);

        howToPlayButton.OnTouchUp = HowToPlayButtonOnClick;
        privacyButton.OnTouchUp = PrivacyButtonOnClick;
        agreementButton.OnTouchUp = AgreementButtonOnClick;
        tokuteiButton.OnTouchUp = TokuteiButtonOnClick;
        switchBgm.OnTouchUp = SwitchBGMOnClick;
        switchSE.OnTouchUp = SwitchSEOnClick;
        backButton.OnTouchUp = BackButtonOnClick;

        howToPlayButton.animationName = "Ani__UI__touch_btn_square_1";
        privacyButton.animationName = "Ani__UI__touch_btn_square_1";
        agreementButton.animationName = "Ani__UI__touch_btn_square_1";
        tokuteiButton.animationName = "Ani__UI__touch_btn_square_1";
        switchBgm.animationName = "Ani__UI__touch_btn_square_1";
        switchSE.animationName = "Ani__UI__touch_btn_square_1";
        backButton.animationName = "Ani__UI__touch_btn_square_1";
    }

    public override void SetScreen () {
    }

    /// <summary>
    /// Every settings page is entered with event 4. Those pages return with event 2, or with 1 for
    /// Credit.
    /// </summary>
    void HowToPlayButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.HOW_TO_PLAY;
        nextEvent (4);
    }

    void PrivacyButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.PRIVACY;
        nextEvent (4);
    }

    void TokuteiButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.TOKUTEI;
        nextEvent (4);
    }

    void AgreementButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.AGREEMENT;
        nextEvent (4);
    }

    void CreditButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.CREDIT;
        nextEvent (4);
    }

    /// <summary>
    /// Turning music off sets volume 0 and flag 1, and turning it on sets 0.8 and flag 0. Either
    /// way the new flag is saved at once.
    /// </summary>
    void SwitchBGMOnClick () {
        if (bgmFlag == 0) {
            SoundManager.GetInstance ().SetBgmVolume (0);
            bgmFlag = 1;
            switchBgm.GetComponent<SpriteRenderer> ().sprite = UIMenuImage.GetSpriteByName (buttonSpriteOff);
        } else {
            SoundManager.GetInstance ().SetBgmVolume (0.8f);
            bgmFlag = 0;
            switchBgm.GetComponent<SpriteRenderer> ().sprite = UIMenuImage.GetSpriteByName (buttonSpriteOn);
        }
        SaveDataManager.Instance.SaveBgm (bgmFlag);
    }

    /// <summary>
    /// Flips seFlag and the switch sprite the same way as the music switch, then saves the flag
    /// with SaveSe.
    /// </summary>
    void SwitchSEOnClick () {
        if (seFlag == 0) {
            seFlag = 1;
            switchSE.GetComponent<SpriteRenderer> ().sprite = UIMenuImage.GetSpriteByName (buttonSpriteOff);
        } else {
            seFlag = 0;
            switchSE.GetComponent<SpriteRenderer> ().sprite = UIMenuImage.GetSpriteByName (buttonSpriteOn);
        }
        SaveDataManager.Instance.SaveSe (seFlag);
    }

    void BackButtonOnClick () {
        // PlayerPrefs.Save writes pending PlayerPrefs changes to disk before the screen leaves for
        // RANKING_MENU.
        PlayerPrefs.Save ();
        UIMenuController.menuCursor = UIMenu.State.RANKING_MENU;
        nextEvent (1);
    }
}
