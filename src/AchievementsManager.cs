using System.Linq;

public class AchievementsManager
{
	/// <summary>
	/// Play Games achievement ids, also their PlayerPrefs keys: 0-24 score by theme, 25-28 a power-up
	/// maxed, 29 all four maxed, 33-35 total coins.
	/// </summary>
	public static string[] achievements = Enumerable.Range(0, 36).Select(i => "YOUR_ACHIEVEMENT_ID_" + i).ToArray();
}
