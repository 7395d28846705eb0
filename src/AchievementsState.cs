/// <summary>
/// PlayerPrefs value for an achievement: 1 once it has been reported, 0 before.
/// </summary>
public enum AchievementsState
{
	Unachieved = 0,
	Achieved = 1
}
