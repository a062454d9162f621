/*
 * Holds a tutorial setup: a waypoint list that the constructor creates empty, plus a tactic path
 * and an enabled_players string per side, with defaults.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialConfig
{
	public List<WayPoint> waypoints;
	public string tactic1 = "newTactics/433";
	public string tactic2 = "newTactics/433";
	public string enabled_players1 = "0000001100";
	public string enabled_players2 = "1100000000";
	
	public TutorialConfig()
	{
		waypoints =	new List<WayPoint>();
	}
	
}
