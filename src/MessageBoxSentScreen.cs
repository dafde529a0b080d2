/*
 * Final screen of the request flow. Its one button returns to the message box with a MOVE
 * transition, and SetScreen draws nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxSentScreen : UIMenu
{
    private CustomButton confirmButton;

    public MessageBoxSentScreen(Dictionary<string, GameObject> UIObject)
    {
        GameObject uiBody = UIObject["UIBody"];
        confirmButton = uiBody.transform.Find("btn").gameObject.AddComponent<CustomButton>();
        confirmButton.OnTouchUp = ConfirmButtonOnClick;
        confirmButton.animationName = UIMenu.AnimationName.LargeSquareButton;
    }

    public override void SetScreen()
    {
    }

    private void ConfirmButtonOnClick()
    {
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX;
        nextEvent(ResultCode.Transition.MOVE);
    }
}
