/*
 * Screen opened by the message box's all button. Confirm records heartReason "All" and moves to
 * MESSAGEBOX_ALL_CONF, while back returns to the message box with MOVE. SetScreen has nothing to
 * draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxAllScreen : UIMenu
{
    //Buttons
    private CustomButton backButton;
    private CustomButton confirmButton;

    public MessageBoxAllScreen(Dictionary<string, GameObject> UIObject)
    {
        GameObject uiBody = UIObject["UIBody"];
        confirmButton = uiBody.transform.FindChild("btn").gameObject.AddComponent<CustomButton>();
        backButton = uiBody.transform.FindChild("back").gameObject.AddComponent<CustomButton>();
        // Back gets its own touch sound, while confirm keeps the button default.
        backButton.touchUpSound = SoundManager.GetInstance().GetSoundFileName(SoundList.BUTTON2);
        confirmButton.OnTouchUp = ConfirmButtonOnClick;
        confirmButton.animationName = UIMenu.AnimationName.LargeSquareButton;
        backButton.OnTouchUp = BackButtonOnClick;
        backButton.animationName = UIMenu.AnimationName.LargeSquareButton;
    }

    public override void SetScreen()
    {
    }
    
    private void ConfirmButtonOnClick()
    {
        parameter = DicSafeInput.Append(parameter, "heartReason", "All");
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX_ALL_CONF;
        nextEvent(ResultCode.Transition.MOVE);
    }
	
    private void BackButtonOnClick()
    {
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX;
        nextEvent(ResultCode.Transition.MOVE);
    }
}
