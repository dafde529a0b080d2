/*
 * Shows the usage policy. "btn_0" returns to SETTING with event 2, and a child holder carrying
 * UsePolicyScroll loads the policy prefab on its Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class Agreement : UIMenu {
    private GameObject  UsePolicyScreen;
    private CustomButton backButton;

    public Agreement (Dictionary<string, GameObject> UIObject) {
        GameObject UIBody = UIObject ["UIBody"];
        backButton = UIBody.transform.FindChild ("btn_0").gameObject.AddComponent<CustomButton> ();
        backButton.OnTouchUp = BackButtonOnClick;
        backButton.animationName = "Ani__UI__touch_btn_square_1";

        // The holder sits under UIBody, so destroying the body destroys the holder too, and
        // through its OnDestroy also the spawned text copy.
        UsePolicyScreen = new GameObject ();
        UsePolicyScreen.name = "UsePolicyScreen";
        UsePolicyScreen.transform.parent = UIBody.transform;

        UsePolicyScreen.AddComponent<UsePolicyScroll> ();
    }

    public override void SetScreen () {
    }

    void BackButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.SETTING;
        nextEvent (2);
    }
}
