/*
 * The player's network data, kept across runs in PlayerPrefs (each change is written at once
 * with PlayerPrefs.Save): the server token, the game user id, whether the first start connection
 * has been done, and whether a guest has accepted the terms of use.
 */
using UnityEngine;

public class UserNetworkSaveData
{
	//トークン
	const string fileUserToken = "InvaderUserToken";
	//ゲームユーザーID
	const string fileGameUserId = "InvaderGameUserId";
	//初回起動済み
	const string fileFirstStart = "InvaderFirstStart";
	//ゲストの利用規約同意
	const string fileGuestAgreement = "InvaderGuestAgreement";

	private static UserNetworkSaveData _instance;

	private UserNetworkSaveData ()
	{
	}

	public static UserNetworkSaveData GetInstance {
		get {
			if (_instance == null) {
				_instance = new UserNetworkSaveData ();
			}
			return _instance;
		}
	}

	public string GetUserToken ()
	{
		return PlayerPrefs.GetString (fileUserToken, string.Empty);
	}

	public void SaveUserToken (string token)
	{
		PlayerPrefs.SetString (fileUserToken, token ?? string.Empty);
		PlayerPrefs.Save ();
	}

	public string GetGameUserId ()
	{
		return PlayerPrefs.GetString (fileGameUserId, string.Empty);
	}

	public void SaveUserGameId (string gameUserId)
	{
		PlayerPrefs.SetString (fileGameUserId, gameUserId ?? string.Empty);
		PlayerPrefs.Save ();
	}

	//初回起動の通信が済んでいれば true
	public bool GetFirstStart ()
	{
		return PlayerPrefs.GetInt (fileFirstStart, 0) == 1;
	}

	public void SaveFirstStart (bool done)
	{
		PlayerPrefs.SetInt (fileFirstStart, done ? 1 : 0);
		PlayerPrefs.Save ();
	}

	//利用規約に同意済み(1)なら true
	public bool GetGuestAgreementFlag ()
	{
		return PlayerPrefs.GetInt (fileGuestAgreement, 0) == 1;
	}

	public void SaveGuestAgreementFlag (int flag)
	{
		PlayerPrefs.SetInt (fileGuestAgreement, flag);
		PlayerPrefs.Save ();
	}
}
