/*
 * Title variant with only login and recommend buttons under "Root". Login sets the user status to
 * "login" and moves straight to LOGIN without the terms screen. Recommend shows the ad through
 * Common.Advert.ShowOsusume.
 */
using UnityEngine;

public class TitleScreenLogin : UIMenu
{
	private CustomButton loginButton;
	private CustomButton recommendButton;

	public TitleScreenLogin(GameObject titleUIObject)
	{
		loginButton = titleUIObject.transform.FindChild("Root").Find("btn_0").gameObject.AddComponent<CustomButton>();
		loginButton.OnTouchUp = new CustomButton.OnTouchUpEvent(LoginButtonOnClick);
		loginButton.animationName = "Ani__UI__touch_btn_square_1";

		recommendButton = titleUIObject.transform.FindChild("Root").Find("btn_2").gameObject.AddComponent<CustomButton>();
		recommendButton.OnTouchUp = new CustomButton.OnTouchUpEvent(RecommendButtonOnClick);
		recommendButton.animationName = "Ani__UI__touch_btn_square_1";

		recommendButton.multitouch=true;

	}

	public override void SetScreen ()
	{
	}

	void LoginButtonOnClick()
	{
		// Unlike TitleScreen, this path stores no "loginType" in parameter.
		LoginController.GetInstances().SetUserStatus("login");
		UIMenuController.menuCursor = UIMenu.State.LOGIN;

		nextEvent(2);
	}
	void RecommendButtonOnClick()
	{
		Common.Advert.ShowOsusume();
	}


}
