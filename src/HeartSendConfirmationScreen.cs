/*
 * Confirmation step before sending a heart: SetScreen shows a SingleItem built from parameter on
 * the body. Confirm moves the cursor to HEART_SENT and back moves it to HEART_LIST, each through
 * nextEvent(0).
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartSendConfirmationScreen : UIMenu
{
	CustomButton confirmButton;
	CustomButton backButton;
	GameObject UIBody;
	
	public HeartSendConfirmationScreen(Dictionary<string, GameObject> UIObject)
	{
		UIBody = UIObject["UIBody"];
		confirmButton = UIBody.transform.Find("btn").gameObject.AddComponent<CustomButton>();
		backButton = UIBody.transform.Find("back").gameObject.AddComponent<CustomButton>();
		confirmButton.OnTouchUp = ConfirmButtonOnClick;
		
		confirmButton.animationName = "Ani__UI__touch_btn_square_1";
		backButton.touchUpSound = SoundManager.GetInstance().GetSoundFileName( SoundFile.SE_DECIDE);
		backButton.OnTouchUp = BackOnClick;
		backButton.animationName = "Ani__UI__touch_btn_square_1";
	}
	
	public override void SetScreen()
	{
		// The item view is a component added to UIBody when the screen is set, given 0.3f and the
		// screen's parameter dictionary.
		SingleItem singleItem = UIBody.AddComponent<SingleItem>();
		singleItem.ShowItem(0.3f, parameter);
	}
	
	void ConfirmButtonOnClick()
	{
        UIMenuController.menuCursor = UIMenu.State.HEART_SENT;
		nextEvent(0);
	}
	
	void BackOnClick(){
		UIMenuController.menuCursor = UIMenu.State.HEART_LIST;
		nextEvent(0);
	}
}
