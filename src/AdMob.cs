/*
 * Static entry points for banner and interstitial ads whose bodies do nothing. initAds returns
 * early when adMobInitialized is set and otherwise also does nothing. Every other guarded block is
 * empty, so the queries return false or 0 and the remaining methods return without effect,
 * whatever adMobInitialized holds.
 */
using UnityEngine;
 
public class AdMob : MonoBehaviour
{
	/// <summary>
	/// kBannerTypeUnknown is set to -1, and the other members take 0 to 4 in declared order.
	/// </summary>
	public enum BANNER_TYPE
	{
		kBannerTypeStandard,
		kBannerTypeMedium,
		kBannerTypeSmart,
		kBannerTypeFullSizeIPAD,
		kBannerTypeLeaderboardIPAD,
		kBannerTypeUnknown = -1
	};
	
	/// <summary>
	/// The values are fixed explicitly at 0, 1 and 2, so they keep their numbers if members are
	/// reordered.
	/// </summary>
	public enum BANNER_POSITION
	{
		kBannerPositionTopCenter = 0,
		kBannerPositionBottomCenter = 1,
		kBannerPositionCustom = 2
	};
	
	/// <summary>
	/// Public and static, so any code can set it; no method in this class assigns it.
	/// </summary>
	public static bool adMobInitialized = false;

	public static void initAds(string _bannerID, BANNER_TYPE bannerType)
	{
		if (adMobInitialized)
		{
			return;
		}
	}

	public static void SetOrientationToPortrait()
	{

		return;
	}

	public static void AddInterstitial(string key)
	{

		return;
	}
	
	public static void showBannerAd(BANNER_POSITION pos, Vector2 customPos)
	{
		if (adMobInitialized) 
		{
		}
	}

	public static void precacheInterstitial(string index)
	{
		if (adMobInitialized)
		{
		}
	}

	public static void hideAd()
	{
		if (adMobInitialized)
		{

		}
	}

	public static void disableAds()
	{
		if (adMobInitialized)
		{

		}
	}

	public static bool isThereBannerAd()
	{
		if (adMobInitialized)
		{

		}
		return false;
	}

	public static float getBannerHeight()
	{
		if (adMobInitialized)
		{
		}
		return 0;
	}
	
	public static float getBannerWidth()
	{
		if (adMobInitialized)
		{
		}
		return 0;
	}
	
	public static bool isBannerVisible()
	{
		if(adMobInitialized)
		{
		}
		return false;
	}
	
	public static bool isThereInterstitial(string index)
	{
		if (adMobInitialized)
		{
		}
		return false;
	}
	
	public static void showInterstitial(string index)
	{
		if (adMobInitialized) 
		{
		}
	}

}
