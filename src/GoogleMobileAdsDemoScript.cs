using UnityEngine;
using GoogleMobileAds.Api;
/// <summary>
/// The ads component on the Admob object: requests interstitials and shows them when loaded.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public string adUnitId = "interstitial";
	private InterstitialAd interstitial;
	public void RequestInterstitial()
	{
		interstitial = new InterstitialAd(adUnitId);
		interstitial.LoadAd(new AdRequest());
	}
	public void ShowInterstitial()
	{
		if (interstitial != null && interstitial.IsLoaded())
			interstitial.Show();
		else
			Debug.Log("Interstitial is not ready yet.");
	}
}
