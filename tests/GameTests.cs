using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
	static string Output(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { run(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	[Fact]
	public void InterstitialShowsOnlyWhenRequested()
	{
		GoogleMobileAdsDemoScript ads = new GameObject("Admob").AddComponent<GoogleMobileAdsDemoScript>();
		Assert.Contains("not ready", Output(ads.ShowInterstitial));
		Assert.Contains("Interstitial shown", Output(() => { ads.RequestInterstitial(); ads.ShowInterstitial(); }));
		Assert.DoesNotContain("Interstitial shown", Output(ads.ShowInterstitial));
	}
}
