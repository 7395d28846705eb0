/*
 * Plays level 1 through the stubbed engine and checks it with xUnit facts: starting a run,
 * steering, coins, each power-up, pause and resume, the speed-up, the bonus path, the crash and
 * game-over panel, a ball variant and level changes. Each fact drives the game through helpers of
 * the GameTest base, such as StartRun, Run with scripted steps like "wait 1" or "tap PauseButton",
 * Drop and Steer. It then reads the results from on-screen texts, the Game state, the Ball and the
 * text that Run returns, which holds printed lines such as the audio, ad and leaderboard messages.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level 1: a run, its power-ups, pause, bonus path, crash and the game-over panel.</summary>
public class GameLevelTests : GameTest
{
	[Fact]
	public void TapToStartBringsHurdlesAndTenPointsASecond()
	{
		StartRun();
		Assert.Equal(5, Game.allHurdles.Count);
		// Five hurdles are set out once the run starts, and the last one's height is kept to
		// measure its fall.
		float top = Game.allHurdles.Last().transform.position.y;
		Run("wait 1");
		Assert.Equal("10", Text("ScoreDisplay"));
		// One second is 60 frames, so a fall of 60 × 0.15 = 9 units means the hurdles drop 0.15 a
		// frame while the score reaches 10.
		Assert.Equal(top - 60 * 0.15f, Game.allHurdles.Last().transform.position.y, 2);
	}

	[Fact]
	public void AFingerBelowTheBallSteersItUpToTheBorder()
	{
		StartRun();
		Run("touch 3 -12");
		Assert.Equal(3, Ball.position.x, 2);
		Run("move 20 -12");
		Assert.Equal(Constant.LEFT_RIGHT_BORDER_POSITION, Ball.position.x, 2);
		Run("move -20 -12");
		Assert.Equal(-Constant.LEFT_RIGHT_BORDER_POSITION, Ball.position.x, 2);
		// After the lift, a new touch at y 0 leaves the ball at the left border, unlike the
		// touches at y -12 above.
		Run("lift", "touch 2 0", "move 2 0");
		Assert.Equal(-Constant.LEFT_RIGHT_BORDER_POSITION, Ball.position.x, 2);
	}

	[Fact]
	public void ACoinAddsAStarAndThreePoints()
	{
		StartRun();
		Run("wait 1", "tap PauseButton");
		Drop(Game.coins[0]);
		Run("wait 0.1");
		Assert.Equal("1", Text("Stars"));
		Drop(Game.hurdlePrefabs[1]);
		Run("wait 0.1");
		// With the score stopped at 10 by the pause, the game-over score of 13 is those 10 plus
		// the coin's 3, and its single star carries over.
		Assert.Equal("13", Text("GameOverScore"));
		Assert.Equal("1", Text("GameOverStars"));
	}

	[Fact]
	public void UnbreakableBreaksAHurdleThenEnds()
	{
		StartRun();
		Run("wait 0.5");
		Drop(Game.powers[0]);
		Run("wait 0.1");
		Assert.Equal("UNSTOPPABLE", Text("ResumeCounter"));
		Assert.Equal("5", Text("PowerTimer"));
		GameObject hurdle = Drop(Game.hurdlePrefabs[1]);
		// The hurdle hit shows up only as the audio line in Run's output, and the run goes on.
		string hit = Run("wait 0.1");
		Assert.Contains("[audio] play ShotgunSound", hit);
		Assert.False(Game.isGameOver);
		// A piece of the broken hurdle is found by its parent, and its body must move to the
		// right.
		HurdleChildScript piece = Object.FindObjectsOfType<HurdleChildScript>().Single(p => p.transform.parent == hurdle.transform);
		Assert.True(piece.GetComponent<Rigidbody2D>().velocity.x > 0);
		Run("wait 1");
		Assert.False(hurdle);
		// The 0.1 + 0.1 + 1 + 4 seconds since the drop pass the 5 shown on PowerTimer, so the
		// power and its timer are gone.
		Steer(4);
		Assert.False(Game.isGameOver);
		Assert.False(Game.isUnbreakable);
		Assert.False(GameObject.Find("PowerTimer"));
	}

	[Fact]
	public void ShrinkHalvesTheBallThenEnds()
	{
		StartRun();
		Drop(Game.powers[1]);
		Run("wait 0.5");
		Assert.Equal("SHRINK", Text("ResumeCounter"));
		// Shrink sets the ball's scale to 0.5, and after 5 more seconds it is back to 1.
		Assert.Equal(0.5f, Ball.localScale.x, 2);
		Steer(5);
		Assert.False(Game.isGameOver);
		Assert.False(Game.isShrink);
		Assert.Equal(1, Ball.localScale.x, 2);
		// A second power-up advances the shared count past the first one's time.
		DataManager.updateUnbreackTime(10);
		Drop(Game.powers[0]);
		Run("wait 1.5");
		Drop(Game.powers[1]);
		// Eleven seconds exceed the 10 given to unbreakable, so both power flags are expected off.
		Steer(11);
		Assert.False(Game.isShrink);
		Assert.False(Game.isUnbreakable);
	}

	[Fact]
	public void SlowDownSetsTheBaseSpeedThenEnds()
	{
		StartRun();
		Constant.SPEED_COUNT = -0.3f;
		Drop(Game.powers[3]);
		Run("wait 0.1");
		Assert.Equal("SLOW DOWN", Text("ResumeCounter"));
		// SPEED_COUNT is first set beyond its base, so this check shows that slow-down puts it
		// back at -0.15.
		Assert.Equal(-0.15f, Constant.SPEED_COUNT);
		Steer(5);
		Assert.False(Game.isGameOver);
		Assert.False(Game.isSlow);
		Assert.False(GameObject.Find("PowerTimer"));
	}

	[Fact]
	public void TheMagnetPullsNearCoinsThenEnds()
	{
		StartRun();
		Run("wait 0.5");
		GameObject near = Drop(Game.coins[0]), far = Drop(Game.coins[0]);
		near.transform.position += new Vector3(4, 6, 0);
		far.transform.position += new Vector3(0, 12, 0);
		Drop(Game.powers[2]);
		// The coin offset by (4, 6) is pulled in and counted within 0.1 s as one star, while the
		// one 12 units up stays.
		Run("wait 0.1");
		Assert.Equal("COIN MAGNET", Text("ResumeCounter"));
		Assert.Equal("1", Text("Stars"));
		Assert.True(far);
		Steer(5);
		Assert.False(Game.isGameOver);
		Assert.False(Game.isCoinMagnet);
	}

	[Fact]
	public void PauseStopsScoreAndHurdlesAndResumeCountsDown()
	{
		StartRun();
		// A second tap on PauseButton leaves the game paused, so over the next 2 seconds the score
		// stays at 10 and the hurdles do not move.
		Run("wait 1", "tap PauseButton", "tap PauseButton");
		float y = Game.allHurdles[0].transform.position.y;
		Run("wait 2");
		Assert.Equal("10", Text("ScoreDisplay"));
		Assert.Equal(y, Game.allHurdles[0].transform.position.y);
		Assert.True(GameObject.Find("PausePanel"));
		Run("tap ResumeButton");
		Assert.False(GameObject.Find("PausePanel"));
		string counts = "";
		for (int i = 0; i < 4; i++) {
			counts += Text("ResumeCounter") + " ";
			Run("wait 1");
		}
		// After Resume, the counter reads 3, 2, 1 and GO! one second apart, and a further second
		// adds 10 points.
		Assert.Equal("3 2 1 GO! ", counts);
		Run("wait 1");
		Assert.Equal("20", Text("ScoreDisplay"));
		Assert.True(Game.allHurdles[0].transform.position.y < y);
	}

	[Fact]
	public void TheSpeedClimbsAfterThreeHundredTicks()
	{
		StartRun();
		Steer(29);
		// After 29 seconds the speed is still at its base of -0.15; by 39 seconds it has passed
		// -0.16.
		Assert.Equal(-0.15f, Constant.SPEED_COUNT);
		Steer(10);
		Assert.True(Constant.SPEED_COUNT < -0.16f);
	}

	[Fact]
	public void ABonusPathComesFiftyToNinetyNineSecondsIn()
	{
		StartRun();
		float start = Time.time;
		// The ball is steered one second at a time until the bonus path appears, and it must not
		// crash on the way.
		while (!GameObject.Find("BonusPath(Clone)")) {
			Assert.False(Game.isGameOver);
			Steer(1);
		}
		float at = Time.time - start;
		Assert.InRange(at, 50, 100);
		Assert.Equal(Game.hurdlesParent, GameObject.Find("BonusPath(Clone)").transform.parent);
	}

	[Fact]
	public void ACrashEndsTheRunWithTheGameOverPanelAnAdAndTheLeaderboard()
	{
		StartRun();
		// Ten seconds without steering end in a crash, whose output holds the sound, an
		// interstitial and the reported score.
		string crash = Run("wait 10");
		Assert.Contains("[audio] play CrashSound", crash);
		Assert.Contains("[ads] RevMob interstitial shown", crash);
		Assert.Contains("[social] score " + Text("GameOverScore") + " reported to leaderboard YOUR_LEADERBOARD_ID", crash);
		Assert.Equal("0", Text("GameOverStars"));
		Assert.False(Ball.gameObject.activeSelf);
		Run("wait 100");
		Assert.False(GameObject.Find("BonusPath(Clone)"));
		// Each later game over shows another ad network: Chartboost after the second run, then an
		// AdColony video after the third.
		Assert.Contains("[ads] Chartboost interstitial shown", Run("tap PlayAgainButton", "wait 0.1", "tap TapToStartButton", "wait 10"));
		int coins = DataManager.getTotalCoins();
		Assert.Contains("[ads] AdColony video shown", Run("tap PlayAgainButton", "wait 0.1", "tap TapToStartButton", "wait 10"));
		// Only the third run's stars are added to the total coins counted before it.
		Assert.Equal(coins + int.Parse(Text("GameOverStars")), DataManager.getTotalCoins());
		Assert.False(GameObject.Find("PauseButton"));
	}

	[Fact]
	public void ABallWithPlayerIdTwoSurvivesItsFirstHit()
	{
		DataManager.unlockTheme(2);
		StartRun();
		// Unlocking theme 2 gives the ball playerId 2; its first hurdle hit turns its collider
		// into a trigger instead of ending the game, and a second hit 0.6 s later ends it.
		Assert.Equal(2, Ball.GetComponent<OwnPlayer>().playerId);
		Drop(Game.hurdlePrefabs[1]);
		Run("wait 0.1");
		Assert.False(Game.isGameOver);
		Assert.True(Ball.GetComponent<CircleCollider2D>().isTrigger);
		Run("wait 0.5");
		Drop(Game.hurdlePrefabs[1]);
		Run("wait 0.1");
		Assert.True(Game.isGameOver);
	}

	[Fact]
	public void PlayAgainAndHomeLoadTheirLevels()
	{
		GameObject ads = GameObject.FindGameObjectWithTag("AdsController");
		// The AdsController object is switched off and on before play, and after Home loads level
		// 0 the same object must still be found.
		ads.SetActive(false);
		ads.SetActive(true);
		StartRun();
		Run("wait 10", "tap PlayAgainButton", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Game.isGameStarted);
		Run("tap TapToStartButton", "tap PauseButton", "tap PauseHomeButton", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Same(ads, GameObject.FindGameObjectWithTag("AdsController"));
		// Exactly one SoundManager must exist after the level changes.
		Assert.Single(Object.FindObjectsOfType<SoundManager>());
	}
}
