/*
 * Checks that TutorialBeginner.getCurrentTutorial hands out a scene's tutorial groups one call at
 * a time. It keeps progress in a PlayerPrefs counter named after the scene, and returns null once
 * no group remains.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Scene
{
	static int[] ids(TutorialBeginner.TutorialData[] steps)
	{
		return steps.Select(step => step.id).ToArray();
	}

	[Fact]
	public void GroupsComeInListOrderWithAllTheirSteps()
	{
		Assert.Equal(new[] { 1 }, ids(TutorialBeginner.getCurrentTutorial("MainMenu")));
		// One group can hold several steps, and they come back together.
		Assert.Equal(new[] { 12, 13 }, ids(TutorialBeginner.getCurrentTutorial("MainMenu")));
		Assert.Equal(new[] { 2 }, ids(TutorialBeginner.getCurrentTutorial("MainMenu")));
		Assert.Equal(new[] { 3 }, ids(TutorialBeginner.getCurrentTutorial("MainMenu")));
		Assert.Null(TutorialBeginner.getCurrentTutorial("MainMenu"));
		Assert.Equal(14, PlayerPrefs.GetInt("tutorial_group_MainMenu", 0));
	}

	[Fact]
	public void ProgressIsTakenFromPlayerPrefsAndUnknownScenesHaveNone()
	{
		// Stored progress of 3 skips the earlier groups, and the call raises the counter by one.
		PlayerPrefs.SetInt("tutorial_group_MatchPreview", 3);
		Assert.Equal(new[] { 9 }, ids(TutorialBeginner.getCurrentTutorial("MatchPreview")));
		Assert.Equal(4, PlayerPrefs.GetInt("tutorial_group_MatchPreview", 0));
		Assert.Null(TutorialBeginner.getCurrentTutorial("NoSuchScene"));
	}
}
