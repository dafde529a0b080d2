/*
 * Shows the privacy text. "btn_0" returns to SETTING with event 2, and a child holder carrying
 * PrivacyScroll loads the privacy prefab on its Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class Privacy : UIMenu {
    private GameObject  PrivacyScreen;
    private CustomButton backButton1;

    public Privacy (Dictionary<string, GameObject> UIObject) {
        GameObject UIBody = UIObject ["UIBody"];
        backButton1 = UIBody.transform.FindChild ("btn_0").gameObject.AddComponent<CustomButton> ();
        backButton1.OnTouchUp = BackButtonOnClick;
        backButton1.animationName = "Ani__UI__touch_btn_square_1";

        // The holder sits under UIBody, so destroying the body destroys the holder too, and
        // through PrivacyScroll's OnDestroy also the spawned text copy.
        PrivacyScreen = new GameObject ();
        PrivacyScreen.name = "PrivacyScreen";
        PrivacyScreen.transform.parent = UIBody.transform;

        PrivacyScreen.AddComponent<PrivacyScroll> ();
    }

    public override void SetScreen () {
    }

    void BackButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.SETTING;
        nextEvent (2);
    }
}
