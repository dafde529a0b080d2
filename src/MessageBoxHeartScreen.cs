/*
 * Screen for a present message. SetScreen shows the item panel from parameter. Confirm adds
 * heartReason "Present" and moves to MESSAGEBOX_HEART_CONF, and back returns to the message box.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxHeartScreen : UIMenu
{
    private CustomButton confirmButton;
    private CustomButton backButton;
    private GameObject UIBody;

    public MessageBoxHeartScreen(Dictionary<string, GameObject> UIObject)
    {
        UIBody = UIObject["UIBody"];
        confirmButton = UIBody.transform.Find("btn").gameObject.AddComponent<CustomButton>();
        backButton = UIBody.transform.Find("back").gameObject.AddComponent<CustomButton>();
        backButton.touchUpSound = SoundManager.GetInstance().GetSoundFileName(SoundList.BUTTON2);
        confirmButton.OnTouchUp = ConfirmButtonOnClick;
        confirmButton.animationName = UIMenu.AnimationName.LargeSquareButton;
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
        // Reassigned so the reason travels with messageId to the confirm screen.
        parameter = DicSafeInput.Append(parameter, "heartReason", "Present");
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX_HEART_CONF;
        nextEvent(ResultCode.Transition.MOVE);
    }
	
    private void BackButtonOnClick()
    {
		// Back uses MOVE here, while the advert and invitation screens go back with BACK.
		UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX;
        nextEvent(ResultCode.Transition.MOVE);
    }
}
