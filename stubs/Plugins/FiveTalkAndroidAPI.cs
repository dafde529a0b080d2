// Stand-in for the Fivetalk sign-in bridge (Android plugin): Login makes a token (random 32 hex characters) and
// holds it; GetTokenData returns the token of the last Login, or "" before any. Nothing is verified. With the setting
// FIVETALK_SIGNIN=cancel the player backs out of the sign-in, and no token comes back.
using System;
using UnityEngine;

public static class FiveTalkAndroidAPI
{
	private static string token = string.Empty;

	public static void Login()
	{
		token = Environment.GetEnvironmentVariable("FIVETALK_SIGNIN") == "cancel" ? string.Empty : Guid.NewGuid().ToString("N");
		Debug.Log("[fivetalk] login");
	}

	public static string GetTokenData()
	{
		return token;
	}
}
