/*
 * Title menu with three buttons under "Root": btn_0 for fivetalk login, btn_1 for guest play and
 * btn_2 for the recommendation ad. The fivetalk path always goes through CONDITION_OF_USE with
 * "loginType" stored in parameter. The guest path goes there only after the player confirms a
 * warning dialog, and only when no guest agreement has been saved. Otherwise it goes straight to
 * LOGIN.
 */
using UnityEngine;

public class TitleScreen : UIMenu
{
	private CustomButton LoginButton;
	private CustomButton GuestButton;
	private CustomButton RecommendButton;

	public TitleScreen(GameObject titleUIObject)
	{
		LoginButton = titleUIObject.transform.FindChild("Root").FindChild("btn_0").gameObject.AddComponent<CustomButton>();
		GuestButton = titleUIObject.transform.FindChild("Root").FindChild("btn_1").gameObject.AddComponent<CustomButton>();
		GuestButton.multitouch=true;
		LoginButton.OnTouchUp = new CustomButton.OnTouchUpEvent(LoginButtonOnClick);
		GuestButton.OnTouchUp = new CustomButton.OnTouchUpEvent(GuestButtonOnClick);
		LoginButton.animationName = "Ani__UI__touch_btn_square_1";
		GuestButton.animationName = "Ani__UI__touch_btn_square_1";

		RecommendButton = titleUIObject.transform.FindChild("Root").Find("btn_2").gameObject.AddComponent<CustomButton>();
		RecommendButton.OnTouchUp = new CustomButton.OnTouchUpEvent(recommendButtonOnClick);
		RecommendButton.animationName = "Ani__UI__touch_btn_square_1";
		RecommendButton.multitouch=true;
	}

	public override void SetScreen ()
	{
	}

	void LoginButtonOnClick(){
		// The Append result is assigned back, so parameter carries "loginType" = "fivetalk" into
		// the terms step.
		parameter = DicSafeInput.Append(parameter, "loginType", "fivetalk");
		Log.D("debug " + parameter["loginType"]);
		UIMenuController.menuCursor = UIMenu.State.CONDITION_OF_USE;
		nextEvent(2);
	}

	/// <summary>
	/// Hit Guest button
	/// 利用約款を承認したかのフラグが１だと利用約款をスルーする、
	/// ０の場合は利用約款を経由する
	/// </summary>
	void GuestButtonOnClick()
	{
		// 現在利用規約が同意されているか？
        if (UserNetworkSaveData.GetInstance.GetGuestAgreementFlag () == false){
			// 規約が受諾されていないので警告メッセージを表示する
			DialogManager.Instance.ShowSelectDialog("ゲストプレイの場合、ゲーム内の一部の機能を使用することができません。また、ゲストプレイのデータはFivetalkログインした際に引き継ぐことはできません。本当にゲストログインしますか", DialogAction);
		}
		else {
			// 規約は受諾済み
			GuestButtonAction ();
		}
	}

	// 利用規約ダイアログ表示
	private void DialogAction( bool flag ){
		// True means the player confirmed guest play in the warning dialog. The agreement flag is
		// not saved here; ConditionOfUse's guest path saves it when the terms are accepted. Cancel
		// only logs and stays on this screen.
		if(flag){
			parameter = DicSafeInput.Append(parameter, "loginType", "guest");
			LoginController.GetInstances().SetUserStatus("guest");
			UIMenuController.menuCursor = UIMenu.State.CONDITION_OF_USE;
			nextEvent(2);
		}else{
			Log.D("Cancel");
		}
	}
	
	// ゲストプレイアクション
	private void GuestButtonAction(){
		// Used only when the agreement flag is already set; it skips the terms screen and writes
		// the flag as 1 again before moving on.
		UIMenuController.menuCursor = UIMenu.State.LOGIN;
		LoginController.GetInstances().SetUserStatus("guest");
		// fivetalkID未登録ユーザーの場合は利用約款承認フラグをここでセットする
		UserNetworkSaveData.GetInstance.SaveGuestAgreementFlag(1);
		
		nextEvent(2);
	}

	void recommendButtonOnClick()
	{
		Common.Advert.ShowOsusume();
	}
}
