// Plain stand-in for the Google Mobile Ads SDK, not the SDK: the types that the game's code names,
// and an interstitial that loads with no network.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdSize { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		/// <summary>
		/// A shown interstitial is used up.
		/// </summary>
		public void Show()
		{
			if (loaded)
				Debug.Log("Interstitial shown: " + adUnitId);
			loaded = false;
		}
	}
}
