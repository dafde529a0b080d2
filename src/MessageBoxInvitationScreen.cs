/*
 * Screen for an invitation message. SetScreen shows the item panel from parameter. Confirm adds
 * heartReason "Invitation" and moves to MESSAGEBOX_INVITATION_CONF, and back returns to the
 * message box.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxInvitationScreen : UIMenu
{
    private CustomButton confirmButton;
    private CustomButton backButton;
    private GameObject UIBody;

    public MessageBoxInvitationScreen(Dictionary<string, GameObject> UIObject)
    {
        UIBody = UIObject["UIBody"];
        confirmButton = UIBody.transform.FindChild("btn").gameObject.AddComponent<CustomButton>();
        confirmButton.OnTouchUp = ConfirmButtonOnClick;
        confirmButton.animationName = UIMenu.AnimationName.LargeSquareButton;
        
        backButton = UIBody.transform.FindChild("back").gameObject.AddComponent<CustomButton>();
        backButton.OnTouchUp = BackButtonOnClick;
        backButton.animationName = UIMenu.AnimationName.LargeSquareButton;
    }

    public override void SetScreen()
    {
        SingleItem singleItem = UIBody.AddComponent<SingleItem>();
        singleItem.ShowItem(0.3f, parameter);
    }
    
    private void ConfirmButtonOnClick()
    {
        // Assigned back so the confirm screen receives the reason with the other keys.
        parameter = DicSafeInput.Append(parameter, "heartReason", "Invitation");
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX_INVITATION_CONF;
        nextEvent(ResultCode.Transition.MOVE);
    }
	
    private void BackButtonOnClick()
    {
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX;
        // Uses a BACK transition, unlike confirm's MOVE.
        nextEvent(ResultCode.Transition.BACK);
    }
}
