/*
 * Generic error screen with a single back button whose destination depends on the stored error
 * kind. The one-argument constructor leaves _error at the enum's default value. The two-argument
 * one stores the kind and swaps the text child before binding the button.
 */
using UnityEngine;
using System.Collections.Generic;

public class ErrorScreen : UIMenu
{
	private CustomButton backButton;
	
	private UIMenuController.ErrorKind _error;

	public ErrorScreen(Dictionary<string,GameObject> UIObject)
	{
		GameObject UIBody = UIObject["UIBody"];

		backButton = UIBody.transform.FindChild("btn").gameObject.AddComponent<CustomButton>();
		backButton.OnTouchUp = new CustomButton.OnTouchUpEvent(BackButtonOnClick);
		backButton.animationName = "Ani__UI__touch_btn_square_1";
	}


	public ErrorScreen (Dictionary<string,GameObject> UIObject,UIMenuController.ErrorKind error)
	{
		_error = error;
		GameObject UIBody = UIObject["UIBody"];


		// "txt" is hidden for every kind passed here; only AlreadyInvited enables the "already"
		// child in its place.
		UIBody.transform.FindChild ("txt").gameObject.SetActive (false);

		switch (_error) {
		case UIMenuController.ErrorKind.AlreadyInvited:
		{
			UIBody.transform.FindChild ("already").gameObject.SetActive (true);
		}
			break;
		}
		
		backButton = UIBody.transform.FindChild ("btn").gameObject.AddComponent<CustomButton> ();
		backButton.OnTouchUp = new CustomButton.OnTouchUpEvent (BackButtonOnClick);
		backButton.animationName = "Ani__UI__touch_btn_square_1";
	}

	public override void SetScreen ()
	{
	}

	private void BackButtonOnClick ()
	{
		// AlreadyInvited returns to INVITE_LIST; every other value, including the default left by
		// the one-argument constructor, goes to TITLE_MENU.
		switch ( _error ) {
		case UIMenuController.ErrorKind.AlreadyInvited:
			UIMenuController.menuCursor = UIMenu.State.INVITE_LIST;
			nextEvent (1);
			break;
		default:
				UIMenuController.menuCursor = UIMenu.State.TITLE_MENU;
				nextEvent (1);
		break;
		}
	}

}
