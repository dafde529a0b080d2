// Stand-in for nend's interstitial (NendUnityPlugin.AD.NendAdInterstitial): Load keeps the keys, Show prints a line,
// Finish shows the exit ad and then ends the app, as nend's finish ad does once it is closed.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdInterstitial
	{
		private static readonly NendAdInterstitial instance = new NendAdInterstitial();
		public static NendAdInterstitial Instance { get { return instance; } }

		private string apiKey;
		private string spotId;

		public void Load(string apiKey, string spotId)
		{
			this.apiKey = apiKey;
			this.spotId = spotId;
		}

		public void Show()
		{
			Debug.Log("[ad] interstitial");
		}

		public void Finish()
		{
			Debug.Log("[ad] interstitial finish");
			Application.Quit();
		}
	}
}
