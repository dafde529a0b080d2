/*
 * Confirmation step before sending an invitation: SetScreen shows a SingleItem built from
 * parameter on the body. Confirm moves the cursor to INVITE_SENT and back to INVITE_LIST, each
 * through nextEvent(0).
 */
using UnityEngine;
using System.Collections.Generic;

public class InvitationHeartSendScreen : UIMenu
{
	CustomButton confirmButton;
	CustomButton backButton;
	GameObject UIBody;
	
	public InvitationHeartSendScreen(Dictionary<string, GameObject> UIObject)
	{
		UIBody = UIObject["UIBody"];
		confirmButton = UIBody.transform.Find("btn").gameObject.AddComponent<CustomButton>();
		backButton = UIBody.transform.Find("back").gameObject.AddComponent<CustomButton>();
		confirmButton.OnTouchUp = ConfirmButtonOnClick;
		confirmButton.animationName = "Ani__UI__touch_btn_square_1";
		backButton.OnTouchUp = BackButtonOnClick;
		backButton.animationName = "Ani__UI__touch_btn_square_1";
	}
	
	public override void SetScreen()
	{
		// The item view is added to UIBody when the screen is set, with 0.3f and the screen's
		// parameter.
		SingleItem singleItem = UIBody.AddComponent<SingleItem>();
		singleItem.ShowItem(0.3f, parameter);
	}
	
	void ConfirmButtonOnClick()
	{
        UIMenuController.menuCursor = UIMenu.State.INVITE_SENT;
		nextEvent(0);
	}
	
	void BackButtonOnClick()
	{
		UIMenuController.menuCursor = UIMenu.State.INVITE_LIST;
		nextEvent(0);
	}
}
