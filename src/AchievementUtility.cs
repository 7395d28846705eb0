using UnityEngine;

public class AchievementUtility
{
	/// <summary>
	/// Saves the achievement as achieved and reports it at 100%, once for each achievement.
	/// </summary>
	public static void CheckForAchievementCompletion (int index)
	{
		string achievement = AchievementsManager.achievements[index];
		if (PlayerPrefs.GetInt(achievement, 0) == (int)AchievementsState.Achieved) {
			return;
		}
		PlayerPrefs.SetInt(achievement, (int)AchievementsState.Achieved);
		Social.ReportProgress(achievement, 100.0f, (bool success) => {
			LogManager.DebugMessage("Achievement Reported : " + achievement + " " + success);
		});
	}
}
