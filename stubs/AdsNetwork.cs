// Stand-in for the ads network, written from the calls in src/AdsController.cs. No ad is fetched:
// a rewarded video is loaded unless a test's own call says otherwise, and a shown video is
// reported watched at once.
using System;

public static class AdsNetwork
{
	public static bool rewardedVideoLoaded = true;
	public static int interstitialsShown;

	public static bool IsRewardedVideoLoaded()
	{
		return rewardedVideoLoaded;
	}

	public static void ShowRewardedVideo(Action onWatched)
	{
		Console.WriteLine("Ads: rewarded video watched");
		onWatched();
	}

	public static void ShowInterstitial()
	{
		interstitialsShown++;
		Console.WriteLine("Ads: interstitial shown");
	}
}
