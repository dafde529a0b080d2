/*
 * Offers an advert reward for one message. SetScreen shows the item panel and the heart amount of
 * the chosen advert. Confirm tags the parameters with a heart reason and moves to the advert
 * confirm screen, and back returns to the message box.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxAdvertScreen : UIMenu
{
    //UI items
    private CustomButton confirmButton;
    private CustomButton backButton;
    private GameObject UIBody;

    public MessageBoxAdvertScreen(Dictionary<string, GameObject> UIObject)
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
        // A new SingleItem component is added each time SetScreen runs.
        SingleItem singleItem = UIBody.AddComponent<SingleItem>();
        singleItem.ShowItem(0.3f, parameter);

        ResultDataManager dManager = ResultDataManager.GetInstances;
        List<MessageList> messageList = dManager.GetMessageListData();
        if (messageList != null && parameter.ContainsKey("messageId"))
        {
            // messageId is an index into the message list, and its listId keys the advert table.
            // For example, messageId "2" reads messageList[2].listId and then that advert's
            // number.
            string listId = messageList[int.Parse(parameter["messageId"])].listId;
            int heartCount = dManager.GetAdvert()[listId].number;
            GameObject resourceObject = (GameObject) Resources.Load("Ui/Font/heart_stock");
            Color color = new Color(0.9098039f, 0.2980392156862745f, 0.2392156862745098f);

            GameObject pointObj = UIBody.transform.FindChild("Point").gameObject;
            // Static, shared MenuNumbering settings are all set before ShowNumber draws.
            MenuNumbering.resourceObject = resourceObject;
            MenuNumbering.color = color;
            MenuNumbering.mode = MenuNumbering.Mode.Center;
            MenuNumbering.nameLayer = "Default";
            MenuNumbering.ShowNumber(pointObj, heartCount);
        }
    }
    
    private void ConfirmButtonOnClick()
    {
        // Append's result is assigned back so the next screen receives the reason along with
        // messageId.
        parameter = DicSafeInput.Append(parameter, "heartReason", "Advertising");
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX_ADVERT_CONF;
        nextEvent(ResultCode.Transition.MOVE);
    }
	
    private void BackButtonOnClick()        
    {
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX;
        // Uses BACK, unlike the confirm path's MOVE.
        nextEvent(ResultCode.Transition.BACK);
    }
}
