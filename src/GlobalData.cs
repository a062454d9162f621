using UnityEngine;

/// <summary>
/// Game-wide counters kept in PlayerPrefs.
/// </summary>
public class GlobalData
{
	public static void addGamesLeft(int n)
	{
		PlayerPrefs.SetInt("games_left", PlayerPrefs.GetInt("games_left", 0) + n);
		PlayerPrefs.Save();
	}
}
