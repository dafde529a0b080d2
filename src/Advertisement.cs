/*
 * Keeps one ad object alive across scenes, starts loading the nend interstitial at startup, and
 * shows or hides the banner according to the current menu state. Every show call first checks
 * network reachability and shows nothing when the device is offline. Hiding the banner never
 * depends on the network.
 */
using System;
using UnityEngine;

using NendUnityPlugin.AD;



/// <summary>
/// 広告の管理
/// </summary>
public class Advertisement : MonoBehaviour{
	/// <summary>
	/// バナーの実体
	/// </summary>
	public NendAdBanner nendAdBannerObject;
	
	/// <summary>
	/// バナーを表示しているか
	/// </summary>
	public bool isShowBanner { get{ return nendAdBannerObject.isActiveAndEnabled; } }
	
	
	
	/// <summary>
	/// Runs before any show call, so the interstitial is already requested and the object outlives
	/// scene changes.
	/// </summary>
	void Awake () {
		//この機能が無いとヤバいですので
		DontDestroyOnLoad (this.gameObject);
		NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");
	}
	


	/// <summary>
	/// バナーの有効化
	/// </summary>
	/// <param name="menuCursor">UIMenu.State.</param>
	public void BannerActivity(UIMenu.State menuCursor){
		// Menu states not listed here leave the banner as it already is.
		switch(menuCursor){
			case UIMenu.State.SETTING:
			case UIMenu.State.TITLE_MENU:
			case UIMenu.State.RANKING_MENU:
				ShowBanner();
				break;
			case UIMenu.State.PLAY_GAME:
			case UIMenu.State.CONDITION_OF_USE:
			case UIMenu.State.HOW_TO_PLAY:
			case UIMenu.State.HOW_TO_PLAY_2:
			case UIMenu.State.HOW_TO_PLAY_3:
			case UIMenu.State.AGREEMENT:
			case UIMenu.State.PRIVACY:
			case UIMenu.State.TOKUTEI:
			case UIMenu.State.TUTORIAL_1:
				HideBanner();
				break;
		}
		
	}
	
	
	
	/// <summary>
	/// バナーを表示する
	/// </summary>
	public void ShowBanner(){
		if ( IsReachability() ){
			nendAdBannerObject.Show();
		}
	}
	
	
	
	/// <summary>
	/// おすすめ表示
	/// </summary>
	public void ShowOsusume(){
		if ( IsReachability() ){
			NendAdInterstitial.Instance.Show();
		}
	}

	
	
	public void ShowGameClear(Action Callback){
		if ( IsReachability() ){
			NendAdInterstitial.Instance.Show();
		}
		Callback();
	}

	public void ShowGameclose(Action Callback){
		if ( IsReachability() ){
			NendAdInterstitial.Instance.Finish();
		}
	}

	
	
	/// <summary>
	/// バナーを隠す
	/// </summary>
	public void HideBanner(){
		// There is no reachability check here, so a banner shown earlier is still removed after
		// the device goes offline.
		nendAdBannerObject.Hide();
	}

	bool IsReachability ()
	{
		bool result = false;
		// Starts false, so any reachability value not matched below counts as offline.
		switch (Application.internetReachability) {
		case NetworkReachability.NotReachable:  //圏外
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:  //3G
		case NetworkReachability.ReachableViaLocalAreaNetwork:  //Wifi
			result = true;
			break;
		}

		return result;
	}
	
}
