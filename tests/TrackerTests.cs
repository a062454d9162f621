using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class TrackerTests : Scene
{
	static AndroidActivity trackTo()
	{
		AndroidActivity activity = new AndroidActivity();
		// Cleared first so that inicializar runs again for the new activity, because Tracker's
		// fields are static and outlive each test.
		Tracker.initialized = false;
		Tracker.inicializar(activity);
		return activity;
	}

	[Fact]
	public void MissionsAndCareerMapTheirStatus()
	{
		Tracker.trackMissions(0, "3", "m1", 10);
		Tracker.trackMissions(1, "3", "m1", 20);
		Tracker.trackMissions(2, "3", "m1", 30);
		// Status 7 is outside 0 to 2 and is expected to map to Start.
		Tracker.trackMissions(7, "3", "m1", 40);
		Tracker.trackCareer(1, "cup");
		Assert.Equal(new[] {
			"NewProgressionEvent(GAProgressionStatusStart, Missions, m1, 3, 10)",
			"NewProgressionEvent(GAProgressionStatusComplete, Missions, m1, 3, 20)",
			"NewProgressionEvent(GAProgressionStatusFail, Missions, m1, 3, 30)",
			"NewProgressionEvent(GAProgressionStatusStart, Missions, m1, 3, 40)",
			"NewProgressionEvent(GAProgressionStatusComplete, Career, cup, , 0)" }, GameAnalytics.events);
	}

	[Fact]
	public void ResultsAndDifficultyFollowTheGoals()
	{
		// A first goal count above the second is expected as win, an equal count as draw, and a
		// lower count as lose.
		Tracker.trackGameResultEvent("easy", 2, 1);
		Tracker.trackGameResultEvent("easy", 2, 2);
		Tracker.trackGameResultEvent("easy", 1, 3);
		// The expected value is the sign of the first count minus the second: 3-0 gives 1, 1-1
		// gives 0 and 0-2 gives -1.
		Tracker.trackMatchDifficultyEvent("hard", 3, 0);
		Tracker.trackMatchDifficultyEvent("hard", 1, 1);
		Tracker.trackMatchDifficultyEvent("hard", 0, 2);
		Assert.Equal(new[] {
			"NewDesignEvent(game_result:easy:win, 0)",
			"NewDesignEvent(game_result:easy:draw, 0)",
			"NewDesignEvent(game_result:easy:lose, 0)",
			"NewDesignEvent(game:difficulty:hard, 1)",
			"NewDesignEvent(game:difficulty:hard, 0)",
			"NewDesignEvent(game:difficulty:hard, -1)" }, GameAnalytics.events);
	}

	[Fact]
	public void OnlyACompletePurchaseReachesGameAnalyticsAndECommerce()
	{
		AndroidActivity activity = trackTo();
		Tracker.trackIAPs("Cancel", "coins", 199, "", "");
		// Only Complete adds trackECommerce, where 199 cents become 1.99 EUR, plus a Google Play
		// business event.
		Tracker.trackIAPs("Complete", "coins", 199, "data", "sig");
		Assert.Equal(new[] {
			"trackEvent(IAPs, Cancel, coins, 199)",
			"trackEvent(IAPs, Complete, coins, 199)",
			"trackECommerce(coins, 1.99, mobile, EUR)" }, activity.trackerCalls);
		Assert.Equal(new[] { "NewBusinessEventGooglePlay(EUR, 199, inapp, coins, store, data, sig)" }, GameAnalytics.events);
	}

	[Fact]
	public void NativeForwardersStaySilentUntilInicializar()
	{
		// With the flag cleared and no tracker, the next two calls must record nothing.
		Tracker.initialized = false;
		Tracker.androidTracker = null;
		Tracker.trackPageView("menu");
		Tracker.trackEvent("GUI", "open", "menu", 1);
		AndroidActivity activity = trackTo();
		Tracker.trackPageView("menu");
		Tracker.trackStop();
		Assert.Equal(new[] { "trackPageView(menu)", "trackStop()" }, activity.trackerCalls);
	}
}
