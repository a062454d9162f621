using UnityEngine;

/// <summary>
/// Interstitial zones as InterstialManager uses them, each call handed on to AdMob.
/// </summary>
public class Banners
{
	public static void inicializar()
	{
		// Only interstitials are used, so no banner unit is named.
		AdMob.initAds(string.Empty, AdMob.BANNER_TYPE.kBannerTypeStandard);
	}

	public static void setupInterstitial(string zone)
	{
		AdMob.AddInterstitial(zone);
		AdMob.precacheInterstitial(zone);
	}

	public static void showInterstitial(string zone)
	{
		AdMob.showInterstitial(zone);
	}
}
