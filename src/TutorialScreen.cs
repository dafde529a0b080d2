/*
 * Runs the four-page tutorial with one class for every page. The constructor reads the current
 * menuCursor to decide which buttons to wire, so menuCursor must already hold the page's state
 * when it runs. Each handler sets menuCursor to the target page and raises a MOVE. The last page's
 * next button starts the game instead of opening another page.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialScreen : UIMenu
{
    private CustomButton nextButton;
    private CustomButton backbutton;

    public TutorialScreen(Dictionary<string, GameObject> UIObject)
    {
        Log.C(null);

        GameObject uiBody = UIObject["UIBody"];
        // Page 1 wires only btn_0. Any cursor value outside the four tutorial states leaves both
        // buttons null.
        if (UIMenuController.menuCursor == UIMenu.State.TUTORIAL_1)
        {
            nextButton = uiBody.transform.Find("btn_0").gameObject.AddComponent<CustomButton>();
            nextButton.animationName = UIMenu.AnimationName.SmallSquareButton;
            nextButton.OnTouchUp = MoveTutorialNo2;
        }
        else if (UIMenuController.menuCursor == UIMenu.State.TUTORIAL_2)
        {
            nextButton = uiBody.transform.Find("btn_0").gameObject.AddComponent<CustomButton>();
            nextButton.animationName = UIMenu.AnimationName.SmallSquareButton;
            nextButton.OnTouchUp = MoveTutorialNo3;

            backbutton = uiBody.transform.Find("btn_1").gameObject.AddComponent<CustomButton>();
            backbutton.animationName = UIMenu.AnimationName.SmallSquareButton;
            backbutton.OnTouchUp = MoveTutorialNo1;
        }
        else if (UIMenuController.menuCursor == UIMenu.State.TUTORIAL_3)
        {
            nextButton = uiBody.transform.Find("btn_0").gameObject.AddComponent<CustomButton>();
            nextButton.animationName = UIMenu.AnimationName.SmallSquareButton;
            nextButton.OnTouchUp = MoveTutorialNo4;

            backbutton = uiBody.transform.Find("btn_1").gameObject.AddComponent<CustomButton>();
            backbutton.animationName = UIMenu.AnimationName.SmallSquareButton;
            backbutton.OnTouchUp = MoveTutorialNo2;
        }
        else if (UIMenuController.menuCursor == UIMenu.State.TUTORIAL_4)
        {
            nextButton = uiBody.transform.Find("btn_0").gameObject.AddComponent<CustomButton>();
            nextButton.animationName = UIMenu.AnimationName.SmallSquareButton;
            // On page 4, btn_0 leads to PLAY_GAME rather than another page.
            nextButton.OnTouchUp = GameStart;

            backbutton = uiBody.transform.Find("btn_1").gameObject.AddComponent<CustomButton>();
            backbutton.animationName = UIMenu.AnimationName.SmallSquareButton;
            backbutton.OnTouchUp = MoveTutorialNo3;
        }
    }

    public override void SetScreen()
    {
    }

    /// <summary>
    /// The cursor is set before nextEvent is raised, the same order every screen here follows.
    /// </summary>
    private void MoveTutorialNo1()
    {
        UIMenuController.menuCursor = UIMenu.State.TUTORIAL_1;
        nextEvent(ResultCode.Transition.MOVE);
    }

    private void MoveTutorialNo2()
    {
        UIMenuController.menuCursor = UIMenu.State.TUTORIAL_2;
        nextEvent(ResultCode.Transition.MOVE);
    }
	
    private void MoveTutorialNo3()
    {
        UIMenuController.menuCursor = UIMenu.State.TUTORIAL_3;
        nextEvent(ResultCode.Transition.MOVE);
    }	

    private void MoveTutorialNo4()
    {
        UIMenuController.menuCursor = UIMenu.State.TUTORIAL_4;
        nextEvent(ResultCode.Transition.MOVE);
    }
	
    private void GameStart()
    {
        UIMenuController.menuCursor = UIMenu.State.PLAY_GAME;
        nextEvent(ResultCode.Transition.MOVE);
    }
}
