/*
 * Checks the main menu. Each test saves coins through DataManager, then restarts so the menu reads
 * them. It then taps buttons and reads back on-screen texts, which objects exist and the saved
 * totals. Prices and shortfalls are pinned down by coin arithmetic, and some tests restart again
 * to show that a change was saved.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 0: the coin total, store upgrades, themes, switches, the shop and the video reward.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void TheMenuShowsTheSavedTotalAndStartsTheMusic()
	{
		// The total is saved before the restart so the menu reads 1234 as it starts, and both coin
		// labels must agree.
		DataManager.updateTotalCoins(1234);
		string start = Restart();
		Assert.Equal("1234", Text("MenuCoins"));
		Assert.Equal("1234", Text("PanelCoins"));
		Assert.Contains("[audio] play gameBG", start);
		Assert.Contains("[analytics] session started on GoogleAnalytics\n", start);
	}

	[Fact]
	public void AnUpgradeLightsItsBarTakesItsPriceAndShowsTheNext()
	{
		// 1600 buys the first Shrink step for 500, leaving 1100 and showing the next price of
		// 1000. The second tap leaves 100 and shows 3000. Bar 2 and price 3000 after the restart
		// prove both steps were saved.
		DataManager.updateTotalCoins(1600);
		Restart();
		Run("tap ShrinkButton");
		Assert.True(GameObject.Find("ShrinkBar1"));
		Assert.False(GameObject.Find("ShrinkBar2"));
		Assert.Equal("1100", Text("PanelCoins"));
		Assert.Equal("1000", Text("ShrinkPrice"));
		Assert.Equal(10, DataManager.getShrinkTime());
		Run("tap ShrinkButton");
		Assert.Equal("100", Text("PanelCoins"));
		Assert.Equal("3000", Text("ShrinkPrice"));
		Restart();
		Assert.True(GameObject.Find("ShrinkBar2"));
		Assert.Equal("3000", Text("ShrinkPrice"));
	}

	[Fact]
	public void WithoutEnoughCoinsThePopupTellsTheShortfallAndCloses()
	{
		// With 300 coins the popup asks for 200 more, so the first Slow step costs 500. Nothing is
		// taken and no bar lights.
		DataManager.updateTotalCoins(300);
		Restart();
		Run("tap SlowButton");
		Assert.Equal("You Need \nMore 200 Coins\n To Upgrade This Item", Text("PopupText"));
		Assert.Equal("300", Text("PanelCoins"));
		Assert.False(GameObject.Find("SlowBar1"));
		// Closing takes more than 1 and at most 1.2 seconds of game time: the popup is still found
		// after the first wait and gone after the second.
		Run("tap PopupCloseButton", "wait 1");
		Assert.True(GameObject.Find("Popup"));
		Run("wait 0.2");
		Assert.False(GameObject.Find("Popup"));
	}

	[Fact]
	public void TheFourthStepShowsMaxAndAllFourMaxedReportTheirAchievement()
	{
		// Starting with 38000 coins and ending at 0 means the four steps of all four powers cost
		// exactly that together.
		DataManager.updateTotalCoins(4 * 9500);
		Restart();
		string upgrades = "";
		foreach (string power in new[] { "Unbreak", "Shrink", "Slow", "Magnet" }) {
			upgrades += Run("tap " + power + "Button", "tap " + power + "Button", "tap " + power + "Button", "tap " + power + "Button");
			Assert.True(GameObject.Find(power + "Max"));
			Assert.False(GameObject.Find(power + "Price"));
			Assert.False(GameObject.Find(power + "Coin"));
			// A maxed button leaves the screen, so a fifth tap is refused by the command runner
			// instead of charging again.
			Assert.Contains("no button " + power + "Button on screen", Run("tap " + power + "Button"));
		}
		Assert.Equal("0", Text("PanelCoins"));
		// IDs 25 to 29 each appear once and nothing else is reported: five reports for four
		// powers.
		for (int i = 25; i <= 29; i++) {
			Assert.Equal(1, Count(upgrades, "YOUR_ACHIEVEMENT_ID_" + i + " reported"));
		}
		Assert.Equal(5, Count(upgrades, "reported"));
	}

	[Fact]
	public void AThemeUnlocksForItsPriceOrTellsTheShortfall()
	{
		// 12000 less theme 3 leaves 2000, so theme 3 costs 10000. Theme 2 then asks for 3000 more,
		// which puts it at 5000. Theme 1 has no lock from the start.
		DataManager.updateTotalCoins(12000);
		Restart();
		Assert.False(GameObject.Find("Theme1Lock"));
		Run("tap Theme3Lock");
		Assert.False(GameObject.Find("Theme3Lock"));
		Assert.Equal("2000", Text("PanelCoins"));
		Assert.Equal(3, DataManager.getCurrentTheme());
		Run("tap Theme2Lock");
		Assert.Equal("You Need\nMore 3000 Coins\nTo Unlock This Stage", Text("PopupText"));
		Assert.True(GameObject.Find("Theme2Lock"));
		Assert.True(GameObject.Find("Mask"));
	}

	[Fact]
	public void TheSwitchesFlipTheirSettingAndSprite()
	{
		// One tap each turns all three settings off, and turning music off stops the background
		// track.
		string flips = Run("tap SoundToggle", "tap MusicToggle", "tap VibrateToggle");
		Assert.False(DataManager.IsSoundEnable() || DataManager.IsSfxEnable() || DataManager.IsVibrateEnable());
		Assert.Contains("[audio] stop gameBG", flips);
		foreach (string name in new[] { "SoundToggle", "MusicToggle", "VibrateToggle" }) {
			Assert.Equal(name + "Off", GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name);
		}
		Assert.Contains("[audio] play gameBG", Run("tap MusicToggle"));
		Assert.Equal("MusicToggleOn", GameObject.Find("MusicToggle").GetComponent<SpriteRenderer>().sprite.name);
		// The off sprite after the restart shows the setting was saved. With sound off, the run
		// that follows prints no audio line at all.
		Restart();
		Assert.Equal("SoundToggleOff", GameObject.Find("SoundToggle").GetComponent<SpriteRenderer>().sprite.name);
		StartRun();
		Assert.DoesNotContain("[audio]", Run("touch 0 -12", "wait 10"));
	}

	[Fact]
	public void TheShopListsThePacksAndAnUnpaidPurchaseCreditsNothing()
	{
		Assert.Equal("", Text("ShopMessage"));
		Assert.Equal("25000_coins_purchase -", Text("Pack2Details"));
		// The test store answers unpaid unless a test sets it otherwise. The loader waits 12
		// seconds before its connection message and closes 3 seconds later, and the total stays 0.
		Assert.Contains("[store] purchase of 25000_coins_purchase answered unpaid", Run("tap Pack2Button"));
		Assert.Equal("   Loading...", Text("LoaderText"));
		Run("wait 12");
		Assert.Equal("Check Your\nInternet Connection\nAnd\nTry Later", Text("LoaderText"));
		Run("wait 3");
		Assert.False(GameObject.Find("Loader"));
		Assert.Equal("0", Text("MenuCoins"));
		Assert.Equal(0, DataManager.getTotalCoins());
	}

	[Fact]
	public void APaidAnswerCreditsThePack()
	{
		// With paid answers, Pack3 credits 50000 at once to both labels and to the saved total.
		Prime31.IAP.testAnswersPaid = true;
		Run("tap Pack3Button");
		Assert.Equal("50000", Text("MenuCoins"));
		Assert.Equal("50000", Text("PanelCoins"));
		Assert.Equal(50000, DataManager.getTotalCoins());
	}

	[Fact]
	public void WatchingAVideoPaysOnceThenNoPromotionIsAvailable()
	{
		// The first video pays 500. The second tap shows no ad and opens the message box instead,
		// and OK closes it with the total still 500.
		Assert.Contains("[ads] AdColony video shown", Run("tap WatchVideoButton"));
		Assert.Equal("500", Text("MenuCoins"));
		Assert.Equal("500", Text("PanelCoins"));
		Assert.False(GameObject.Find("MessageBox"));
		Assert.DoesNotContain("[ads]", Run("tap WatchVideoButton"));
		Assert.Equal("No promotion is available.\nTry after some time.", Text("MessageText"));
		Run("tap MessageOkButton");
		Assert.False(GameObject.Find("MessageBox"));
		Assert.Equal(500, DataManager.getTotalCoins());
	}

	[Fact]
	public void OfflineTheShopAndTheVideoSaySo()
	{
		// The change comes before the restart so the menu opens offline. The pack list is hidden,
		// and the video gives a connection error without paying coins.
		Application.internetReachability = NetworkReachability.NotReachable;
		Restart();
		Assert.Equal("No Net Connection.", Text("ShopMessage"));
		Assert.False(GameObject.Find("PackList"));
		Run("tap WatchVideoButton");
		Assert.Equal("Connection Error.\nCheck Your Internet\nConnection and\nTry Again Later.", Text("MessageText"));
		Assert.Equal(0, DataManager.getTotalCoins());
	}

	[Fact]
	public void TheShareButtonsShareTheLastScore()
	{
		StartRun();
		// The wait lets the run reach the game-over screen. All three shares carry its score,
		// URL-encoded in the two links.
		Run("wait 10");
		string score = Text("GameOverScore");
		Assert.Contains("[facebook] feed: My score - I scored " + score + " points!", Run("tap FacebookButton"));
		Assert.Contains("[url] open https://twitter.com/intent/tweet?text=I%20scored%20" + score + "%20points%21", Run("tap TwitterButton"));
		Assert.Contains("[url] open instagram://library?AssetPath=PromotionalImage&InstagramCaption=I%20scored%20" + score, Run("tap InstagramButton"));
	}
}
