/*
 * Builds the screen shown after a heart is sent. Its only button, the body's "btn" child, sets the
 * menu cursor back to RANKING_MENU and then calls nextEvent(1).
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingHeartSentScreen : UIMenu {
    private CustomButton confirmButton;

    public RankingHeartSentScreen (Dictionary<string, GameObject> UIObject) {
        GameObject UIBody = UIObject ["UIBody"];
        confirmButton = UIBody.transform.Find ("btn").gameObject.AddComponent<CustomButton> ();
        confirmButton.OnTouchUp = ConfirmButtonOnClick;
        confirmButton.animationName = "Ani__UI__touch_btn_square_1";
    }

    public override void SetScreen () {
    }

    void ConfirmButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.RANKING_MENU;
        nextEvent (1);
    }
}
