/*
 * Reached from MessageBoxInvitationScreen's confirm. Its single button returns to the message box
 * with a MOVE transition, and SetScreen draws nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxInvitationConfirmScreen : UIMenu
{
    private CustomButton confirmButton;
    private GameObject UIBody;

    public MessageBoxInvitationConfirmScreen(Dictionary<string, GameObject> UIObject)
    {
        UIBody = UIObject["UIBody"];
 
        confirmButton = UIBody.transform.FindChild("btn").gameObject.AddComponent<CustomButton>();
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
