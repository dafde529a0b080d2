/*
 * Connects the game's item counts with the shop service. Start creates the client with the
 * purchase, web view and server features. When the app resumes, server counts are pulled into
 * Common.Cache.Game, and OpenShopView pushes local counts before showing the shop. A scene object
 * named MenuUIManager carrying a UIMenuController must exist for these paths.
 */
using UnityEngine;

public class AppCManager : MonoBehaviour
{
	private AppCCloud appCCloud;

	// Use this for initialization
	void Start ()
	{
		// Stays null until Start runs, and every later call on appCCloud relies on it.
		appCCloud = new AppCCloud().SetMK_iOS ("YOUR_APPC_MEDIA_KEY").On (AppCCloud.API.Purchase).On (AppCCloud.API.WebView).On (AppCCloud.API.Server).Start ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// pause is true when the app goes to the background and false when it returns.
	/// </summary>
	void OnApplicationPause (bool pause)
	{
		if (pause) 
		{
			GameObject.Find ("MenuUIManager").GetComponent<UIMenuController> ().UpdateItemBeforePurchase ();
			SyncItemCountToServer ();
			Log.D ("OnApplicationPause");
		} 
		else 
		{
			SyncItemCountToLocal ();

			Log.D ("EndApplicationPause");
		}
	}

	//ショップ画面を開く----デバッグ用
	public void OpenShopView ()
	{
		Log.D ("OpenShopView");
		// Pushes local counts for items 1 to 3 and 5 to 7 by string id, then opens the shop;
		// nothing happens if the client was never created.
		if (appCCloud != null) 
		{
			Log.D ("appCCloud != null");
			GameObject.Find ("MenuUIManager").GetComponent<UIMenuController> ().UpdateItemBeforePurchase ();
			Log.D ("1");
			appCCloud.Purchase.SetItemCount ("1", Common.Cache.Game.HaveItem01);
			Log.D ("2");
			appCCloud.Purchase.SetItemCount ("2", Common.Cache.Game.HaveItem02);
			Log.D ("3");
			appCCloud.Purchase.SetItemCount ("3", Common.Cache.Game.HaveItem03);
			Log.D ("4");

			Log.D ("5");
			appCCloud.Purchase.SetItemCount ("5", Common.Cache.Game.HaveItem05);
			Log.D ("6");
			appCCloud.Purchase.SetItemCount ("6", Common.Cache.Game.HaveItem06);
			Log.D ("7");
			appCCloud.Purchase.SetItemCount ("7", Common.Cache.Game.HaveItem07);
			Log.D ("8");
			appCCloud.Purchase.OpenPurchaseView ();
			Log.D ("9");

		} 
		else
		{

		}
		Log.D ("10");
	}

	//アイテムの個数を端末からサーバーへ転送
	public void SyncItemCountToServer ()
	{

	}

	//アイテムの個数をサーバーから端末へ転送
	public void SyncItemCountToLocal ()
	{
		// The saved status is read first, so that the merge and the save below start from it.
		Common.Cache.Game.Load ();
		// A local count only ever rises to the server's value: local 3 with server 5 gives 5,
		// while local 5 with server 3 keeps 5.
		int item01 = appCCloud.Purchase.GetItemCount ("1");
		int item02 = appCCloud.Purchase.GetItemCount ("2");
		int item03 = appCCloud.Purchase.GetItemCount ("3");
		int item04 = appCCloud.Purchase.GetItemCount ("4");
		int item05 = appCCloud.Purchase.GetItemCount ("5");
		int item06 = appCCloud.Purchase.GetItemCount ("6");
		int item07 = appCCloud.Purchase.GetItemCount ("7");
		

		if (Common.Cache.Game.HaveItem01 < item01) 
		{
			Common.Cache.Game.HaveItem01 = item01;
		}

		if (Common.Cache.Game.HaveItem02 < item02) 
		{
			Common.Cache.Game.HaveItem02 = item02;
		}

		if (Common.Cache.Game.HaveItem03 < item03) 
		{
			Common.Cache.Game.HaveItem03 = item03;
		}

		if (Common.Cache.Game.HaveItem04 < item04) 
		{
			Common.Cache.Game.HaveItem04 = item04;
		}

		if (Common.Cache.Game.HaveItem05 < item05) 
		{
			Common.Cache.Game.HaveItem05 = item05;
		}

		if (Common.Cache.Game.HaveItem06 < item06) 
		{
			Common.Cache.Game.HaveItem06 = item06;
		}

		if (Common.Cache.Game.HaveItem07 < item07) 
		{
			Common.Cache.Game.HaveItem07 = item07;
		}


		Log.D("Item01" + item01.ToString());
		Log.D("Item02" + item02.ToString());
		Log.D("Item03" + item03.ToString());
		Log.D("Item04" + item04.ToString());
		Log.D("Item05" + item05.ToString());
		Log.D("Item06" + item06.ToString());
		Log.D("Item07" + item07.ToString());
		Log.D("ItemUpdate!");

		// After merging, the menu refreshes and the cache is saved, so the merged counts persist.
		GameObject.Find ("MenuUIManager").GetComponent<UIMenuController> ().UpdateItemAfterPurchase ();
		Common.Cache.Game.Save ();
	}
}
