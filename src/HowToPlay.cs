/*
 * Serves all four how-to-play pages with one class. The constructor reads the current menuCursor
 * to choose where next and back lead and which event number each passes, and the two handlers
 * apply that choice.
 */
using System.Collections.Generic;
using UnityEngine;

public class HowToPlay : UIMenu {
    private CustomButton backButton, nextButton;
    private UIMenu.State nextScreen, backScreen;
    /// <summary>
    /// These fields are filled once in the constructor and read by the click handlers.
    /// </summary>
    private int backEventFlag, nextEventFlag;

    public HowToPlay (Dictionary<string, GameObject> UIObject) {
        GameObject UIBody = UIObject ["UIBody"];
        backButton = UIBody.transform.FindChild ("btn_1").gameObject.AddComponent<CustomButton> ();
        nextButton = UIBody.transform.FindChild ("btn_0").gameObject.AddComponent<CustomButton> ();
        backButton.animationName = "Ani__UI__touch_btn_square_0";
        nextButton.animationName = "Ani__UI__touch_btn_square_0";

        // Page 1 backs out to SETTING with event 2, page 4 moves on to SETTING with event 2, and
        // every step between pages uses event 0. Any other cursor value leaves both targets at the
        // enum's default value and both numbers at 0.
        if (UIMenuController.menuCursor == UIMenu.State.HOW_TO_PLAY) {
            nextScreen = UIMenu.State.HOW_TO_PLAY_2;
            backScreen = UIMenu.State.SETTING;
            backEventFlag = 2;
            nextEventFlag = 0;
        } else if (UIMenuController.menuCursor == UIMenu.State.HOW_TO_PLAY_2) {
            nextScreen = UIMenu.State.HOW_TO_PLAY_3;
            backScreen = UIMenu.State.HOW_TO_PLAY;
            backEventFlag = 0;
            nextEventFlag = 0;
        } else if (UIMenuController.menuCursor == UIMenu.State.HOW_TO_PLAY_3) {
            nextScreen = UIMenu.State.HOW_TO_PLAY_4;
            backScreen = UIMenu.State.HOW_TO_PLAY_2;
            backEventFlag = 0;
            nextEventFlag = 0;
        } else if (UIMenuController.menuCursor == UIMenu.State.HOW_TO_PLAY_4) {
            nextScreen = UIMenu.State.SETTING;
            backScreen = UIMenu.State.HOW_TO_PLAY_3;
            backEventFlag = 0;
            nextEventFlag = 2;
        }
        nextButton.OnTouchUp = NextButtonClick;
        backButton.OnTouchUp = BackButtonOnClick;
    }

    public override void SetScreen () {
    }

    void NextButtonClick () {
        UIMenuController.menuCursor = nextScreen;
        nextEvent (nextEventFlag);
    }

    void BackButtonOnClick () {
        UIMenuController.menuCursor = backScreen;
        nextEvent (backEventFlag);
    }
}
