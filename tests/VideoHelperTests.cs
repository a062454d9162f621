/*
 * Checks that RefillVideo adds one game to games_left, shows a rewarded video and reloads the
 * current level.
 */
using UnityEngine;
using Xunit;

public class VideoHelperTests : Scene
{
	[Fact]
	public void RefillAddsOneGameAndReloadsTheLevel()
	{
		Application.LoadLevel("Shop");
		PlayerPrefs.SetInt("games_left", 2);
		VideoHelper.RefillVideo();
		Assert.Equal(3, PlayerPrefs.GetInt("games_left", 0));
		Assert.EndsWith("AdVideoManager.ShowAwardedVideo RefillBalls\nApplication.LoadLevel Shop\n", printed);
	}
}
