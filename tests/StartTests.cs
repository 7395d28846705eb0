/*
 * Plays the menu, a run ended by a crash, and the way home, checking the printed output along the
 * way.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheReadmeSessionGoesFromTheMenuThroughARunAndBack()
	{
		string session = Run("tap PlayButton", "tap TapToStartButton", "wait 2", "show ScoreDisplay", "touch -6.5 -12", "wait 10", "show", "tap HomeButton");
		Assert.Contains("ScoreDisplay: active True, position (0, 0, 0), scale (1, 1, 1), sprite none, alpha 1, text 20\n", session);
		Assert.Contains("[audio] play CrashSound", session);
		// The backreference requires the score reported to the leaderboard to equal the
		// GameOverScore shown later.
		Assert.Matches(@"\[social\] score (\d+) reported to leaderboard YOUR_LEADERBOARD_ID\n(.*\n)*GameOverScore: \1\n", session);
		Run("wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("0", Text("MenuCoins"));
	}
}
