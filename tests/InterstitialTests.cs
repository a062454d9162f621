/*
 * Tests when InterstialManager shows an interstitial. Each case serves a conditions table from the
 * loopback server and wakes a new manager, then calls showInterstitial. The result is checked as
 * True or False followed by whatever the call printed. A videoad network prints its zone through
 * AdVideoManager, with the zone ID after interstitial_, while an admob turn prints nothing. The
 * cases cover platform, key point and time windows, the network rotation, the frequency letters,
 * blocking, the fallback to local conditions and the thirty-second gap.
 */
using System;
using UnityEngine;
using Xunit;
using KeyPoint = InterstialManager.KeyPoint;

public class InterstitialTests : Scene
{
	/// <summary>
	/// The header row begins with #; networks and zoneIDs hold lists separated by |.
	/// </summary>
	const string fields = "# id,platform,key_point,minTimeSinceFirstInstall,maxTimeSinceFirstInstall,minTimeSinceSessionStart,maxTimeSinceSessionStart,minTimeSinceLastSession,maxTimeSinceLastSession,frecuency,networks,zoneIDs,blocking\n";

	// Serves these conditions, or answers 404 when there are none, and wakes a new manager.
	void awake(string conditions)
	{
		serve("interstitials.txt", conditions);
		if (InterstialManager.Instance != null)
			UnityEngine.Object.Destroy(InterstialManager.Instance.gameObject);
		newObject().AddComponent<InterstialManager>();
	}

	// Shows at the key point with the flood protection left behind, and gives what was shown.
	string show(KeyPoint keyPoint)
	{
		// An empty last time lifts the thirty-second gap, so each call is judged only by its
		// conditions.
		PlayerPrefs.SetString("last_interstitial_time", string.Empty);
		int before = printed.Length;
		bool shown = InterstialManager.showInterstitial(keyPoint);
		return shown + printed.Substring(before);
	}

	[Fact]
	public void ConditionsMatchPlatformKeyPointAndTimeWindowsAndTakeTheirNetworksInTurn()
	{
		PlayerPrefs.SetString("first_install_time", DateTime.Now.AddHours(-2).ToString("yyyy/MM/dd HH:mm:ss"));
		PlayerPrefs.SetString("last_session_start", DateTime.Now.AddMinutes(-10).ToString("yyyy/MM/dd HH:mm:ss"));
		// Rows 3 to 5 all miss. Two hours since install is past row 3's maximum of 60, and the new
		// session has not reached row 4's minimum of 1. Ten minutes since the last session is past
		// row 5's maximum of 5.
		awake(fields +
			"1,iOS,Any,,,,,,,Y,videoad,ios,N\n" +
			"2,Any,PreGame,,,,,,,Y,videoad,pregame,N\n" +
			"3,Any,Any,,60,,,,,Y,videoad,newinstall,N\n" +
			"4,Any,Any,,,1,,,,Y,videoad,latesession,N\n" +
			"5,Any,Any,,,,,,5,Y,videoad,recentsession,N\n" +
			"6,GooglePlay,Any,,,,,,,Y,admob|videoad,zone|video,N\n");
		Assert.Equal("True" + "AdVideoManager.ShowInterstitialVideo interstitial_pregame\n", show(KeyPoint.PreGame));
		// Row 6 is the first match for PostGame and takes its networks in turn, so admob prints
		// nothing. The next call uses videoad with zone video, and the third is back at admob.
		Assert.Equal("True", show(KeyPoint.PostGame));
		Assert.Equal("True" + "AdVideoManager.ShowInterstitialVideo interstitial_video\n", show(KeyPoint.PostGame));
		Assert.Equal("True", show(KeyPoint.GameDeadPoint));
	}

	[Fact]
	public void TheServerAnswersFirstAndTheLocalFileStandsInWhenItFailsOrIsEmpty()
	{
		awake(fields + "1,Any,PostGame,,,,,,,Y,videoad,server,N\n");
		Assert.Equal("True" + "AdVideoManager.ShowInterstitialVideo interstitial_server\n", show(KeyPoint.PostGame));
		// A 404 answer and an empty body both leave the local conditions in use, whose PostGame
		// zone is local_postgame.
		awake(null);
		Assert.Equal("True" + "AdVideoManager.ShowInterstitialVideo interstitial_local_postgame\n", show(KeyPoint.PostGame));
		awake(string.Empty);
		Assert.Equal("True" + "AdVideoManager.ShowInterstitialVideo interstitial_local_postgame\n", show(KeyPoint.PostGame));
	}

	[Fact]
	public void OnlyYShowsAndABlockingConditionStopsTheOthers()
	{
		awake(fields +
			"1,Any,PostGame,,,,,,,NY,videoad,blocking,Y\n" +
			"2,Any,Any,,,,,,,NY,videoad,counting,N\n" +
			"3,Any,Any,,,,,,,Y,videoad,last,N\n");
		// Each condition steps through its frequency letters. Row 1 is at N, so nothing is shown,
		// and because it is blocking, rows 2 and 3 are not tried.
		Assert.Equal("False", show(KeyPoint.PostGame));
		Assert.Equal("True" + "AdVideoManager.ShowInterstitialVideo interstitial_blocking\n", show(KeyPoint.PostGame));
		// Row 1 is PostGame only, so it is skipped. Row 2 is at its first letter N but does not
		// block, so row 3 shows; the next PreGame reaches row 2's Y.
		Assert.Equal("True" + "AdVideoManager.ShowInterstitialVideo interstitial_last\n", show(KeyPoint.PreGame));
		Assert.Equal("True" + "AdVideoManager.ShowInterstitialVideo interstitial_counting\n", show(KeyPoint.PreGame));
	}

	[Fact]
	public void NoInterstitialIsShownWithinThirtySecondsOfTheLast()
	{
		awake(fields + "1,Any,Any,,,,,,,Y,videoad,always,N\n");
		Assert.True(InterstialManager.showInterstitial(KeyPoint.PostGame));
		Assert.False(InterstialManager.showInterstitial(KeyPoint.PostGame));
		// Twenty-nine seconds since the last interstitial is still inside the gap, and thirty-one
		// seconds is past it.
		PlayerPrefs.SetString("last_interstitial_time", DateTime.Now.AddSeconds(-29).ToString());
		Assert.False(InterstialManager.showInterstitial(KeyPoint.PostGame));
		PlayerPrefs.SetString("last_interstitial_time", DateTime.Now.AddSeconds(-31).ToString());
		Assert.True(InterstialManager.showInterstitial(KeyPoint.PostGame));
	}
}
