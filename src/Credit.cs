/*
 * Builds the credits screen. Its only button, "btn_0", sets the cursor back to SETTING and calls
 * nextEvent(1), unlike the privacy, agreement and tokutei pages, which use event 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class Credit : UIMenu {
    private CustomButton backButton;

    public Credit (Dictionary<string, GameObject> UIObject) {
        GameObject UIBody = UIObject ["UIBody"];

        backButton = UIBody.transform.FindChild ("btn_0").gameObject.AddComponent<CustomButton> ();
        backButton.OnTouchUp = BackButtonOnClick;
        backButton.animationName = "Ani__UI__touch_btn_square_1";
    }

    public override void SetScreen () {
    }

    void BackButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.SETTING;
        nextEvent (1);
    }
}
