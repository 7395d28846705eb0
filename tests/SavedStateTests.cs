/*
 * Checks what DataManager and AchievementUtility keep. Some tests call them directly on empty
 * prefs; others play a run or buy in the menu, then restart to see the saved values come back.
 * Achievement tests count report lines in the captured output and read the saved state from
 * PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// <summary>DataManager, AchievementUtility and what they keep across runs and restarts.</summary>
public class SavedStateTests : GameTest
{
	[Fact]
	public void ARunsCoinsAndBestScoreOutlastARestart()
	{
		StartRun();
		Steer(8);
		// Steering for 8 seconds collects coins, then a finger far to the side and a 10-second
		// wait end the run. The total started at 0, so after the restart the menu must show
		// exactly that run's coins.
		Run("touch 7 -12", "wait 10");
		string coins = Text("GameOverStars"), score = Text("GameOverScore");
		Assert.NotEqual("0", coins);
		Restart();
		Assert.Equal(coins, Text("MenuCoins"));
		Assert.Equal(score, DataManager.getArcadeModeHighScore().ToString());
	}

	[Fact]
	public void AnUpgradeLengthensThatPowerUpsTimerInTheNextRun()
	{
		// 500 buys one Magnet step, and the dropped prefab's timer then reads 10 in the next run.
		DataManager.updateTotalCoins(500);
		Restart();
		Run("tap MagnetButton");
		StartRun();
		Drop(Game.powers[2]);
		Run("wait 0.1");
		Assert.Equal("10", Text("PowerTimer"));
	}

	[Fact]
	public void AnUnlockedThemeGivesTheNextRunItsBallSpritesAndAchievements()
	{
		// 20000 covers theme 4, and unlocking makes it current, so the run uses the metal ball and
		// theme 4 sprites. The trailing space in the last check limits it to ID 0 itself.
		DataManager.updateTotalCoins(20000);
		Restart();
		Run("tap Theme4Lock");
		StartRun();
		Assert.Same(Game.metalBall.transform, Ball);
		Assert.Equal("Theme4/Background1", Game.BG1.GetComponent<SpriteRenderer>().sprite.name);
		string run = Steer(60);
		Assert.Equal("Theme4/HurdlePiece", Object.FindObjectsOfType<HurdleChildScript>()[0].GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("[social] achievement YOUR_ACHIEVEMENT_ID_15 reported", run);
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_0 ", run);
	}

	[Fact]
	public void FiveHundredPointsWithThemeOneReportAchievementZeroOnce()
	{
		StartRun();
		string run = Steer(70);
		// Seventy seconds of steering pass 600 points, yet ID 0 is reported only once and saved as
		// achieved.
		Assert.True(int.Parse(Text("ScoreDisplay")) > 600);
		Assert.Equal(1, Count(run, "[social] achievement YOUR_ACHIEVEMENT_ID_0 reported at 100%"));
		Assert.Equal((int)AchievementsState.Achieved, PlayerPrefs.GetInt(AchievementsManager.achievements[0]));
	}

	[Fact]
	public void DefaultsBeforeAnythingIsSaved()
	{
		Assert.Equal(0, DataManager.getTotalCoins());
		Assert.Equal(Constant.DEFAULT_POWER_TIME, DataManager.getUnbreackTime());
		Assert.Equal(Constant.DEFAULT_POWER_TIME, DataManager.getShrinkTime());
		Assert.Equal(Constant.DEFAULT_POWER_TIME, DataManager.getSlowTime());
		Assert.Equal(Constant.DEFAULT_POWER_TIME, DataManager.GetMagnetTime());
		Assert.True(DataManager.IsSoundEnable() && DataManager.IsSfxEnable() && DataManager.IsVibrateEnable());
		Assert.Equal(1, DataManager.getCurrentTheme());
		Assert.True(DataManager.isThemeUnlocked(1));
		Assert.False(DataManager.isThemeUnlocked(2));
	}

	[Fact]
	public void TheHighScoreIsOnlyEverRaised()
	{
		// After 300 then 200, the current score follows each call, while the best stays at 300
		// until 301 beats it.
		DataManager.updateArcadeModeScore(300);
		DataManager.updateArcadeModeScore(200);
		Assert.Equal(200, DataManager.getCurrentScore());
		Assert.Equal(300, DataManager.getArcadeModeHighScore());
		DataManager.updateArcadeModeScore(301);
		Assert.Equal(301, DataManager.getArcadeModeHighScore());
	}

	[Fact]
	public void ARunsCoinsAreAddedToTheTotal()
	{
		// A run's coins are added to the total: 40 + 7 = 47.
		DataManager.updateTotalCoins(40);
		DataManager.updateBallsStar(7);
		Assert.Equal(7, DataManager.getCurrentCoin());
		Assert.Equal(47, DataManager.getTotalCoins());
	}

	[Fact]
	public void UnlockingAThemeOpensItAndMakesItCurrent()
	{
		DataManager.unlockTheme(3);
		Assert.True(DataManager.isThemeUnlocked(3));
		Assert.False(DataManager.isThemeUnlocked(2));
		Assert.Equal(3, DataManager.getCurrentTheme());
	}

	[Fact]
	public void AnAchievementIsSavedAndReportedOnlyOnce()
	{
		// Two checks at the same value report only once, because the first saves the achievement
		// as achieved.
		string reports = Capture(() => {
			AchievementUtility.CheckForAchievementCompletion(30);
			AchievementUtility.CheckForAchievementCompletion(30);
		});
		Assert.Equal(1, Count(reports, "YOUR_ACHIEVEMENT_ID_30 reported at 100%"));
		Assert.Equal((int)AchievementsState.Achieved, PlayerPrefs.GetInt(AchievementsManager.achievements[30]));
	}

	[Fact]
	public void SignInReportsWhatWasEarnedBefore()
	{
		// An achievement saved before the restart is reported again during start-up.
		PlayerPrefs.SetInt(AchievementsManager.achievements[12], (int)AchievementsState.Achieved);
		Assert.Contains("[social] achievement YOUR_ACHIEVEMENT_ID_12 reported", Restart());
	}
}
