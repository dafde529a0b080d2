/*
 * Asks the player to confirm a heart send. Confirm moves the cursor to RANKING_SENT with event 0,
 * and back returns to RANKING_MENU with event 1, playing sound 1 on release.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingSendConfirmation : UIMenu {
    private CustomButton confirmButton, backButton;
    GameObject UIBody;

    public RankingSendConfirmation (Dictionary<string, GameObject> UIObject) {
        UIBody = UIObject ["UIBody"];
        confirmButton = UIBody.transform.Find ("btn").gameObject.AddComponent<CustomButton> ();
        backButton = UIBody.transform.Find ("back").gameObject.AddComponent<CustomButton> ();

        backButton.touchUpSound = SoundManager.GetInstance ().GetSoundFileName (SoundList.BUTTON2);

        confirmButton.OnTouchUp = ConfirmButtonOnClick;
        backButton.OnTouchUp = BackButtonOnClick;

        confirmButton.animationName = "Ani__UI__touch_btn_square_1";
        backButton.animationName = "Ani__UI__touch_btn_square_1";
    }

    /// <summary>
    /// Each call adds another SingleItem to the body and has it show parameter, with 0.3 as the
    /// first argument.
    /// </summary>
    public override void SetScreen () {
        SingleItem single = UIBody.AddComponent<SingleItem>();
        single.ShowItem (0.3f, parameter);
    }

    void ConfirmButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.RANKING_SENT;
        nextEvent (0);
    }

    void BackButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.RANKING_MENU;
        nextEvent (1);
    }
}
