/*
 * Shows the terms-of-use screen. The constructor places a new child object carrying
 * UsePolicyScroll under UIBody, and the yes/no buttons are bound later in SetScreen. Accepting
 * reads the "loginType" entry of the inherited parameter dictionary to choose between the fivetalk
 * token login and the guest path. Declining returns to the title menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConditionOfUse : UIMenu {

	private CustomButton yesButton;
	private CustomButton noButton;

	private GameObject UIBody;
	private GameObject UsePolicyScreen;

	/// <summary>
	/// UIObject must contain "UIBody", or the indexer throws KeyNotFoundException.
	/// </summary>
	public ConditionOfUse(Dictionary<string,GameObject> UIObject){
		UIBody = UIObject ["UIBody"];

		UsePolicyScreen = new GameObject ();
		UsePolicyScreen.name = "UsePolicyScreen";
		UsePolicyScreen.transform.parent = UIBody.transform;
		UsePolicyScreen.AddComponent<UsePolicyScroll> ();

	}
		

	void YesButtonOnClick(){
		// Defaults to guest, so a missing key still takes the guest path; any value other than
		// "fivetalk" or "guest" does nothing.
		string loginType = "guest";
		
		if(parameter.ContainsKey("loginType")){
			loginType = parameter["loginType"];
		}
		
		if(loginType == "fivetalk"){
			// No menuCursor change or nextEvent follows on this path, so the screen stays until
			// something acts on the waiting-token status.
			UIMenuController.menuStatus = UIMenu.Status.FiveTalkWaitingToken;				
			FiveTalkAndroidAPI.Login();
		}else if(loginType == "guest"){
			UIMenuController.menuCursor = UIMenu.State.LOGIN;
			LoginController.GetInstances().SetUserStatus("guest");
            // fivetalkID未登録ユーザーの場合は利用約款承認フラグをここでセットする
            UserNetworkSaveData.GetInstance.SaveGuestAgreementFlag(1);
			nextEvent.Invoke(2);
		}
	}

	public override void SetScreen()
	{
		// Buttons are bound here rather than in the constructor, so they only respond after
		// SetScreen runs; each further call adds another CustomButton component.
		yesButton = UIBody.transform.FindChild("btn_0").gameObject.AddComponent<CustomButton>();
		noButton = UIBody.transform.FindChild("btn_1").gameObject.AddComponent<CustomButton>();

		yesButton.OnTouchUp = new CustomButton.OnTouchUpEvent(YesButtonOnClick);
		yesButton.animationName = "Ani__UI__touch_btn_square_0";
		noButton.OnTouchUp = new CustomButton.OnTouchUpEvent(NoButtonOnClick);
		noButton.animationName = "Ani__UI__touch_btn_square_0";

		Log.D("screen");
	}

	void NoButtonOnClick(){
		UIMenuController.menuCursor = UIMenu.State.TITLE_MENU;
		nextEvent.Invoke(2);
	}


}
