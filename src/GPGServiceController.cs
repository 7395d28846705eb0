/*
 * Signs the player in to Google Play Games when the object starts, then reports each achievement
 * stored locally as completed. The status fields are static, so a sign-in or a refusal persists
 * across instances and scene loads for the whole run. No attempt is made while offline.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GPGServiceController :MonoBehaviour {

 	public string leaderboardID;
 	public static string _leaderboardID=null;

	private static bool isAuthenticated = false;
	/// <summary>
	/// Set when sign-in fails; Start then returns early, and nothing shown resets it.
	/// </summary>
	private static bool isCanceledByUser = false;
	private static System.Action<bool> fw;

	void Start () {
		_leaderboardID=leaderboardID;


		if (Application.internetReachability == NetworkReachability.NotReachable) {
			LogManager.DebugMessage("LeaderBoard- No Internet Connection..  Return..");
			return;
		}

		if(isCanceledByUser){
			return;
		}

		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		if (!isAuthenticated) {
			// Authenticate and register a ProcessAuthentication callback
			// This call needs to be made before we can proceed to other calls in the Social API
			Social.localUser.Authenticate ((bool success) => {
				LogManager.DebugMessage("Login Success : " + success);
				if(success){
					isAuthenticated = true;
					CheckForAchievementCompletion();
				}else{
					isAuthenticated = false;
					isCanceledByUser = true;
				}
				
			});
		}


	}

	static void CheckForAchievementCompletion()
	{
		
		for (int i = 0; i < AchievementsManager.achievements.Length; i++) {
			
			string achievement = AchievementsManager.achievements[i];
			// A missing key reads as 0, so only achievements explicitly saved as 1 are reported.
			if(PlayerPrefs.GetInt(achievement, 0) == 1)
			{
				// 100 marks full completion; achievement is declared inside the loop, so each
				// callback logs its own ID.
				Social.ReportProgress(achievement, 100.0f, (bool success) => {
					if(success){
						
						LogManager.DebugMessage("Achievement Completed");
					}else{
						LogManager.DebugMessage("Failed to Complete Achievement");
					}
					LogManager.DebugMessage("Achievement Called  : "+achievement);
				});
			}
		}
	}

}
