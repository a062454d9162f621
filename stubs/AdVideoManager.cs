// Stand-in for the video-ad network, which is not rebuilt: a rewarded video is always there and is
// watched to the end; an interstitial video is printed.
using System;

public static class AdVideoManager
{
	public delegate void OnVideoViewed(string name, int n);

	public static bool isAwardedVideoAvailable(string zone)
	{
		return true;
	}

	public static void ShowAwardedVideo(string zone, OnVideoViewed onViewed)
	{
		Console.WriteLine("AdVideoManager.ShowAwardedVideo " + zone);
		onViewed(zone, 1);
	}

	public static void ShowInterstitialVideo(string zone)
	{
		Console.WriteLine("AdVideoManager.ShowInterstitialVideo " + zone);
	}
}
