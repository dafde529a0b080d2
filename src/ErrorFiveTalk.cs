/*
 * Error screen for the fivetalk login flow, with two buttons bound in the constructor, which
 * leaves SetScreen empty. Back returns to the ranking menu; login retries by setting the
 * waiting-token status and calling FiveTalkAndroidAPI.Login.
 */
using UnityEngine;
using System.Collections.Generic;

public class ErrorFiveTalk : UIMenu
{
	
	private CustomButton backButton;
	private CustomButton loginButton;

	public ErrorFiveTalk(Dictionary<string,GameObject> UIObject)
	{
		GameObject UIBody = UIObject["UIBody"];
		
		loginButton = UIBody.transform.Find("btn_1").gameObject.AddComponent<CustomButton>();
		loginButton.OnTouchUp = new CustomButton.OnTouchUpEvent(LoginButtonOnClick);
		loginButton.animationName = "Ani__UI__touch_btn_square_1";
		
		backButton = UIBody.transform.FindChild("btn").gameObject.AddComponent<CustomButton>();
		backButton.OnTouchUp = new CustomButton.OnTouchUpEvent(BackButtonOnClick);
		backButton.animationName = "Ani__UI__touch_btn_square_1";
		
	}
		
	public void BackButtonOnClick()
	{
		UIMenuController.menuCursor = UIMenu.State.RANKING_MENU;
		nextEvent(2);
	}


	public void LoginButtonOnClick()
	{
		// As in ConditionOfUse, there is no cursor change or nextEvent here, so the screen remains
		// while the token is awaited.
		UIMenuController.menuStatus = UIMenu.Status.FiveTalkWaitingToken;
		FiveTalkAndroidAPI.Login();
	}
		
	public override void SetScreen ()
	{
	}

}
