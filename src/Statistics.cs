using System.Collections.Generic;

/// <summary>
/// The finished level's results, kept for the next scene.
/// </summary>
public static class Statistics
{

	public static List<AchievementTrigger> achievements = new List<AchievementTrigger> ();
	public static int score;
	public static int kills;
	public static int deaths;
	public static string time;

	//Keep only the achievements that were earned
	public static void ParseAchievements ()
	{
		achievements.RemoveAll (a => !a.earned);
	}
}
