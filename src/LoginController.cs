/*
 * The player's login status: "login" (signed in with Fivetalk), "guest" (guest play) or none.
 * The status is kept in PlayerPrefs, so a player who logged in lands on the ranking after a
 * restart. A Fivetalk login counts only with a saved token, and a guest only once the guest has
 * accepted the terms of use (UserNetworkSaveData).
 */
using UnityEngine;

public class LoginController
{
	//ログイン状態
	const string fileLoginStatus = "InvaderLoginStatus";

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
		PlayerPrefs.SetString (fileLoginStatus, status ?? string.Empty);
		PlayerPrefs.Save ();
	}

	private string GetUserStatus ()
	{
		return PlayerPrefs.GetString (fileLoginStatus, string.Empty);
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
