/*
 * Confirmation reached from the all screen's confirm. SetScreen shows the item panel from
 * parameter, and the one button returns to the message box with a MOVE transition.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxAllConfirmScreen : UIMenu
{
    private CustomButton confirmButton;
    private GameObject UIBody;

    public MessageBoxAllConfirmScreen(Dictionary<string, GameObject> UIObject)
    {
        this.UIBody = UIObject["UIBody"];

        confirmButton = UIBody.transform.Find("btn").gameObject.AddComponent<CustomButton>();
        confirmButton.OnTouchUp = ConfirmButtonOnClick;
        confirmButton.animationName = UIMenu.AnimationName.LargeSquareButton;
    }

    public override void SetScreen()
    {
        SingleItem singleItem = UIBody.AddComponent<SingleItem>();
        singleItem.ShowItem(0.3f, parameter);
    }

    private void ConfirmButtonOnClick()
    {
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX;
        nextEvent(ResultCode.Transition.MOVE);
    }
}
