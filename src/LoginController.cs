/*
 * The player's login status: "login" (signed in with Fivetalk), "guest" (guest play) or none.
 * The status is kept for this run of the app only: every start begins at the title, and a return
 * from the game scene goes straight to the home. A Fivetalk login counts only with a saved token,
 * and a guest only once the guest has accepted the terms of use (UserNetworkSaveData).
 */

public class LoginController
{
	//ログイン状態 (アプリを起動している間だけ)
	private string userStatus = string.Empty;

	const string STATUS_LOGIN = "login";
	const string STATUS_GUEST = "guest";

	private static LoginController _instance;

	private LoginController ()
	{
	}

	public static LoginController GetInstances ()
	{
		if (_instance == null) {
			_instance = new LoginController ();
		}
		return _instance;
	}

	public void SetUserStatus (string status)
	{
		Log.D ("SetUserStatus:" + status);
		userStatus = status ?? string.Empty;
	}

	private string GetUserStatus ()
	{
		return userStatus;
	}

	//Fivetalkでログインしている
	public bool IsLogin ()
	{
		return GetUserStatus () == STATUS_LOGIN;
	}

	//ゲストでプレイしている
	public bool isGuest ()
	{
		return GetUserStatus () == STATUS_GUEST;
	}

	//まだログインしていない(タイトルから始める)
	public bool isNOLogin ()
	{
		UserNetworkSaveData userNetworkData = UserNetworkSaveData.GetInstance;
		if (IsLogin ()) {
			return string.IsNullOrEmpty (userNetworkData.GetUserToken ());
		}
		if (isGuest ()) {
			return !userNetworkData.GetGuestAgreementFlag ();
		}
		return true;
	}
}
