// Stand-in for the AppC Cloud SDK client (ads, purchase, web view, server): a fluent setup chain and a billing stand-in
// that answers unpaid. The purchase view only prints a line and no purchase ever completes; item counts are kept in
// memory for the run (shared by every client, as the cloud would) and change only through SetItemCount.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AppCCloud
{
	[Flags]
	public enum API
	{
		None = 0,
		App_Ad = 1,
		Purchase = 2,
		WebView = 4,
		Server = 8,
	}

	private API features;
	private string mediaKeyIOS;
	private bool started;
	private readonly PurchaseService purchase = new PurchaseService();

	public PurchaseService Purchase { get { return purchase; } }

	public AppCCloud On(API api)
	{
		features |= api;
		return this;
	}

	public AppCCloud SetMK_iOS(string mediaKey)
	{
		mediaKeyIOS = mediaKey;
		return this;
	}

	public AppCCloud Start()
	{
		started = true;
		return this;
	}

	public class PurchaseService
	{
		private static readonly Dictionary<string, int> itemCounts = new Dictionary<string, int>();

		public int GetItemCount(string itemId)
		{
			int count;
			return itemCounts.TryGetValue(itemId, out count) ? count : 0;
		}

		public void SetItemCount(string itemId, int count)
		{
			itemCounts[itemId] = count;
		}

		public void OpenPurchaseView()
		{
			Debug.Log("[appc] purchase view");
		}
	}
}
