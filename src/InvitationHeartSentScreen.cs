/*
 * Screen shown after an invitation is sent; its one button sets the cursor to MESSAGEBOX and
 * advances with nextEvent(0).
 */
using UnityEngine;
using System.Collections.Generic;

public class InvitationHeartSentScreen : UIMenu {
    CustomButton confirmButton;
	
	public InvitationHeartSentScreen(Dictionary<string, GameObject> UIObject)
	{
		var UIBody = UIObject["UIBody"];
		confirmButton = UIBody.transform.Find("btn").gameObject.AddComponent<CustomButton>();
		confirmButton.OnTouchUp = ConfirmButtonOnClick;
		confirmButton.animationName = "Ani__UI__touch_btn_square_1";
	}
	
	public override void SetScreen()
	{
	}
	
	void ConfirmButtonOnClick(){
        UIMenuController.menuCursor = UIMenu.State.MESSAGEBOX;
		nextEvent(0);
	}
}
