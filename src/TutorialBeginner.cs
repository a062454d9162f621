/*
 * Chooses which tutorial hints a scene shows next and records progress. Each TutorialData entry
 * has a scene and a group. getCurrentTutorial takes the first entry, in list order, for the
 * section whose group is above the last shown group, returns every entry of that group, and saves
 * that group both in memory and in PlayerPrefs. Once a scene's groups have all been passed, it
 * returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialBeginner {

	/// <summary>
	/// List order matters, because within a scene the first entry above the saved group picks the
	/// next group. For MainMenu, successive calls yield id 1 (group 1), then ids 12 and 13 (group
	/// 12), then id 2, then id 3, then null.
	/// </summary>
	private static List<TutorialData> tutorialData = new List<TutorialData>() {
		new TutorialData(15, 6, "CompetitionMenuManager", "tutorial_ingame_107", TextAnchor.UpperLeft, 85, 200),
		new TutorialData(16, 6, "CompetitionMenuManager", "tutorial_ingame_play_game", TextAnchor.LowerRight, 52, 50),
		new TutorialData(14, 11, "CreateCompetition", "tutorial_ingame_continue", TextAnchor.MiddleCenter, 240, -160),
		new TutorialData(17, 9, "Eventos", "tutorial_ingame_106", TextAnchor.UpperLeft, 10000, 0),
		new TutorialData(1, 1, "MainMenu", "tutorial_ingame_1", TextAnchor.MiddleRight, 370, -130),
		new TutorialData(12, 12, "MainMenu", "tutorial_ingame_7", TextAnchor.LowerCenter, 0, 50),
		new TutorialData(13, 12, "MainMenu", "tutorial_ingame_8", TextAnchor.LowerCenter, 0, 50),
		new TutorialData(2, 13, "MainMenu", "tutorial_ingame_100", TextAnchor.MiddleRight, 152, -130),
		new TutorialData(3, 14, "MainMenu", "tutorial_ingame_101", TextAnchor.MiddleRight, 450, 80),
		new TutorialData(6, 3, "MatchPreview", "tutorial_ingame_9", TextAnchor.UpperLeft, 10000, 0),
		new TutorialData(7, 3, "MatchPreview", "tutorial_ingame_10", TextAnchor.LowerCenter, 0, 140),
		new TutorialData(9, 4, "MatchPreview", "tutorial_ingame_12", TextAnchor.UpperLeft, 10000, 0),
		new TutorialData(11, 8, "SelectCards", "tutorial_ingame_105", TextAnchor.UpperLeft, 10000, 0),
		new TutorialData(4, 2, "SelectCompetition", "tutorial_ingame_102", TextAnchor.UpperLeft, 10000, 0),
		new TutorialData(5, 5, "SelectTeam", "tutorial_ingame_103", TextAnchor.UpperLeft, 10000, 0),
		new TutorialData(10, 7, "UpgradeHabilities", "tutorial_ingame_104", TextAnchor.MiddleCenter, 10000, -140),
		new TutorialData(19, 20, "SelectLineup", "tutorial_ingame_108", TextAnchor.UpperLeft, 10000, 0),
	};


	/// <summary>
	/// Cache for this run of the last shown group per section; when an entry is present it
	/// overrides the PlayerPrefs value.
	/// </summary>
	private static Dictionary<string, int> last_group_showed = new Dictionary<string,int>();

	/// <summary>
	/// Record for one hint: its id, group, scene name, label key, anchor and two integer offsets.
	/// </summary>
	public class TutorialData {
		public int id;
		public int group;
		public string scene;
		public string label;
		public TextAnchor anchor;
		public int x_flecha;
		public int y_flecha;

		public TutorialData(int i, int g, string s, string l, TextAnchor a, int x, int y)
		{
			id = i;
			group = g;
			scene = s;
			label = l;
			anchor = a;
			x_flecha = x;
			y_flecha = y;
		}
	}


	/// <summary>
	/// Each call that returns data advances and saves progress at once, so calling twice for the
	/// same section skips a group.
	/// </summary>
	public static TutorialData[] getCurrentTutorial(string section)
	{
		int groupToShow = 0;
		if (last_group_showed.ContainsKey(section))
			groupToShow = last_group_showed[section];
		else
			groupToShow = PlayerPrefs.GetInt("tutorial_group_" + section, 0);

		bool has_elem = false;

		List<TutorialData> data = new List<TutorialData>();

		foreach(TutorialData d in tutorialData)
		{
			if(d.scene==section)
			{
				if(!has_elem && d.group>groupToShow)
				{
					groupToShow = d.group;
					PlayerPrefs.SetInt("tutorial_group_" + section, groupToShow);
					last_group_showed [section] = groupToShow;
					has_elem = true;
				}

				if(has_elem && d.group==groupToShow)
				{
					data.Add(d);
				}
			}
		}

		// Returns null rather than an empty array when nothing is left to show.
		if(data.Count==0)
			return null;
		else
			return data.ToArray();
	}


}
