/*
 * Result screen for the advert flow. SetScreen draws the heart count from the changeHeart
 * parameter in a fixed color, and the single button returns to the message box with a MOVE
 * transition.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxAdvertConfirmScreen : UIMenu
{
    private CustomButton confirmButton;
    private GameObject UIBody;

    public MessageBoxAdvertConfirmScreen(Dictionary<string, GameObject> UIObject)
    {
        UIBody = UIObject["UIBody"];

        confirmButton = UIBody.transform.FindChild("btn").gameObject.AddComponent<CustomButton>();
        confirmButton.OnTouchUp = ConfirmButtonOnClick; 
        confirmButton.animationName = UIMenu.AnimationName.LargeSquareButton;
    }
    
    public override void SetScreen()
    {
        ResultDataManager dManager = ResultDataManager.GetInstances;
        List<MessageList> messageList = dManager.GetMessageListData();
        if (messageList != null && parameter.ContainsKey("messageId"))
        {
            // This block runs only when the message list exists and a messageId was passed, but
            // the number shown comes from changeHeart.
            int heartCount = int.Parse(parameter["changeHeart"]);
            GameObject resourceObject = (GameObject) Resources.Load("Ui/Font/heart_stock");
            Color color = new Color(0.9098039f, 0.2980392156862745f, 0.2392156862745098f);
			
            GameObject pointObj = UIBody.transform.FindChild("Point").gameObject;
            // MenuNumbering is configured through static, shared fields, so all four are set on
            // every call before ShowNumber rather than once.
            MenuNumbering.resourceObject = resourceObject;
            MenuNumbering.color = color;
            MenuNumbering.mode = MenuNumbering.Mode.Center;
            MenuNumbering.nameLayer = "Default";
            MenuNumbering.ShowNumber(pointObj, heartCount);
        }
    }

    private void ConfirmButtonOnClick()
    {
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX;
        nextEvent(ResultCode.Transition.MOVE);
    }
}
