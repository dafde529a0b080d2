/*
 * Main message box screen. The constructor wires the back and all buttons, instantiates the
 * message list prefab under the body and starts its animation, routing each row touch to
 * SendHeartButtonOnClick. That handler stores the row's messageId in parameter and picks the next
 * screen from the message type. The follow-up screens then read messageId back out of parameter.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxScreen : UIMenu
{
    private CustomButton[] sendHeartButton;
    //Buttons
    private CustomButton backButton;
    private CustomButton allButton;

    public MessageBoxScreen(Dictionary<string, GameObject> UIObject)
    {
        GameObject uiBody = UIObject["UIBody"];
        GameObject uiHeader = UIObject["UIHeader"];
        backButton = uiBody.transform.FindChild("back").gameObject.AddComponent<CustomButton>();
        allButton = uiBody.transform.FindChild("btn").gameObject.AddComponent<CustomButton>();
        backButton.touchUpSound = SoundManager.GetInstance().GetSoundFileName(SoundList.BUTTON2);
        backButton.OnTouchUp = BackButtonOnClick;
        allButton.OnTouchUp = AllButtonOnClick;
        backButton.animationName = UIMenu.AnimationName.LargeSquareButton;
        allButton.animationName = UIMenu.AnimationName.LargeSquareButton;
        
        // The list part is found with GetComponentInChildren, so it may sit on any child of the
        // prefab instance.
        GameObject obj = ((GameObject) Object.Instantiate(UIMenuPrefab.GetPrefabMenuList("messagebox")));
        obj.transform.parent = uiBody.transform;
        MessageBoxListPart messageBoxListPart = obj.GetComponentInChildren<MessageBoxListPart>();
        messageBoxListPart.callback = SendHeartButtonOnClick;
        messageBoxListPart.StartListAnimation();
    }

    public override void SetScreen()
    {
    }
    
    private void SendHeartButtonOnClick(string var, string type) {
        // Stored before the switch so every branch, and the screen it leads to, sees the same
        // messageId.
        parameter = DicSafeInput.Append(parameter, "messageId", var);

        // Any type outside the four cases leaves menuCursor as it was, yet the MOVE below still
        // fires.
        switch (type)
        {
            case "advertising":
                UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX_ADVERT;
                break;
            case "invitation":
                UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX_INVITATION;
                break;
            case "present":
                UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX_HEART;
                break;
            case "request":
                UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX_SEND;
                break;
            default:
                break;
        }

        nextEvent(ResultCode.Transition.MOVE);
    }
	
    private void BackButtonOnClick()        
    {
        // Leaves the message box for the ranking menu with a BACK transition.
        UIMenuController.menuCursor = UIMenu.State.RANKING_MENU;
        nextEvent(ResultCode.Transition.BACK);
    }
    
    private void AllButtonOnClick()
    {
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX_ALL;
        nextEvent(ResultCode.Transition.MOVE);
    }
}
