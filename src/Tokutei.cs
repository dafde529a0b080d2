/*
 * Shows the tokutei text. "btn_0" returns to SETTING with event 2, and a child holder carrying
 * TokuteiScroll loads the tokutei prefab on its Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tokutei : UIMenu {
    private GameObject  TokuteiScreen;
    private CustomButton backButton0;

    public Tokutei (Dictionary<string, GameObject> UIObject) {
        GameObject UIBody = UIObject ["UIBody"];
        backButton0 = UIBody.transform.FindChild ("btn_0").gameObject.AddComponent<CustomButton> ();
        backButton0.OnTouchUp = BackButtonOnClick;
        backButton0.animationName = "Ani__UI__touch_btn_square_1";

        TokuteiScreen = new GameObject ();
        TokuteiScreen.name = "TokuteiScreen";
        // The holder sits under UIBody, so destroying the body destroys the holder too, and
        // through TokuteiScroll's OnDestroy also the spawned text copy.
        TokuteiScreen.transform.parent = UIBody.transform;

        TokuteiScreen.AddComponent<TokuteiScroll> ();
    }

    public override void SetScreen () {
    }

    void BackButtonOnClick () {
        UIMenuController.menuCursor = UIMenu.State.SETTING;
        nextEvent (2);
    }
}
