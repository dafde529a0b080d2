// Stand-in for the Tapjoy Unity plugin's TapjoyPlugin: a component with a static API and static events.
// Connecting always succeeds, the offer wall only opens (prints a line), the app's pause and resume for the session print a
// line each, and nothing is ever earned: the balance stays 0.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TapjoyViewType
{
	FULLSCREEN,
	DAILY_REWARD,
	OFFERWALL,
	VIDEO,
}

public class TapjoyPlugin : MonoBehaviour
{
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;
	public static event Action awardTapPointsSucceeded;
	public static event Action awardTapPointsFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action getFullScreenAdSucceeded;
	public static event Action getFullScreenAdFailed;
	public static event Action videoAdStarted;
	public static event Action videoAdFailed;
	public static event Action videoAdCompleted;
	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;
	public static event Action showOffersFailed;

	/// <summary>Points held by the stand-in; no offer is ever completed, so it stays 0.</summary>
	private static int tapPoints;

	internal static bool IsConnected { get; private set; }
	private static string appId;
	private static string userId;
	private static bool paused;

	public static void RequestTapjoyConnect(string appID, string secretKey, Dictionary<string, object> flags)
	{
		appId = appID;
		IsConnected = true;
		connectCallSucceeded?.Invoke();
	}

	public static void SetUserID(string userID)
	{
		userId = userID;
	}

	public static void GetTapPoints()
	{
		getTapPointsSucceeded?.Invoke(tapPoints);
	}

	public static void ShowOffers()
	{
		Debug.Log("[ad] offers");
		viewOpened?.Invoke(TapjoyViewType.OFFERWALL);
	}

	public static void ShowDefaultEarnedCurrencyAlert()
	{
		Debug.Log("[ad] earned currency");
	}

	public static void AppPause()
	{
		paused = true;
		Debug.Log("[tapjoy] app pause");
	}

	public static void AppResume()
	{
		paused = false;
		Debug.Log("[tapjoy] app resume");
	}
}
