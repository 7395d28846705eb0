/*
 * Builds the scene for a level index from the game's components. Objects come from small helpers
 * (Obj, Text, Button, Sprite and others), and the results go into the components' public fields. A
 * tk2dButton gets a target GameObject and a message name, so a tap sends that message to the
 * target's object. Objects meant for later spawning (hurdles, coins, powers, the bonus path,
 * particles) are passed to EnginePlayer.Prefab. The fields keep what that call returns or the
 * object that was passed. Level 0 gets the menu and every other index gets the game.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds level 0 (the menu) and level 1 (the game) from the game's own classes, with their
/// inspector fields wired as the scripts expect, as the engine's scenes would. No art: sprites are
/// blank placeholders.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Any level other than 0, such as 1 or 7, builds the game.
	/// </summary>
	public static void Build(int level)
	{
		if (level == 0) {
			BuildMenu();
		} else {
			BuildGame();
		}
	}

	static void BuildMenu()
	{
		// One label is shared by MainMenu and UiManager, so both write the same coin total.
		tk2dTextMesh menuCoins = Text("MenuCoins", null);
		MainMenu mainMenu = Obj("MainMenu").AddComponent<MainMenu>();
		mainMenu.coinsDisplay = menuCoins;
		Button("PlayButton", mainMenu, "OnPlay", null);

		UiManager ui = Obj("UiManager").AddComponent<UiManager>();
		ui.coinsDisplay = menuCoins;
		// The box starts hidden under UiManager, and its text and OK button are children, so they
		// hide and show with it.
		ui.messageBox = Obj("MessageBox", ui.gameObject, active: false);
		ui.messageText = Text("MessageText", ui.messageBox);
		Button("MessageOkButton", ui, "OnHideMessageBox", ui.messageBox);

		SoundManager sound = Obj("SoundManager").AddComponent<SoundManager>();
		// Every public AudioSource field of SoundManager gets a child object named after the
		// field. A source field added to SoundManager is filled without changing this code.
		foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource))) {
			f.SetValue(sound, Obj(f.Name, sound.gameObject).AddComponent<AudioSource>());
		}
		sound.analyticsPrefab = EnginePlayer.Prefab(Obj("GoogleAnalyticsPrefab"));
		sound.analyticsPrefab.AddComponent<GoogleAnalyticsV3>();

		GameObject ads = Obj("AdsController", tag: "AdsController");
		ads.AddComponent<RevMobAdManager>();
		ads.AddComponent<ChartBoostAdManager>();
		ads.AddComponent<PersistantObject>();
		Obj("GPGServiceController").AddComponent<GPGServiceController>().leaderboardID = "YOUR_LEADERBOARD_ID";
		Obj("Utility").AddComponent<Utility>();
		Obj("LogManager").AddComponent<LogManager>();

		// The store and the themes share the coin label, the shortfall popup and the mask.
		tk2dTextMesh panelCoins = Text("PanelCoins", null);
		// Inactive until shown; the store and the themes both use it.
		GameObject popup = Obj("Popup", active: false);
		popup.AddComponent<Animator>();
		tk2dTextMesh popupText = Text("PopupText", popup);

		ThemeSelection themes = Obj("ThemeSelection").AddComponent<ThemeSelection>();
		themes.coins = panelCoins;
		themes.popup = popup;
		themes.popupMsg = popupText;
		themes.mask = Sprite(Obj("Mask", themes.gameObject));
		// Indexed by themeId - 1: Theme1 is free and Theme3 costs 10000. The array holds five
		// prices, one for each theme in the loop below.
		int[] themePrices = { 0, 5000, 10000, 20000, 30000 };
		for (int i = 1; i <= 5; i++) {
			Theme theme = Obj("Theme" + i, themes.gameObject).AddComponent<Theme>();
			theme.themeId = i;
			theme.requiredCoin = themePrices[i - 1];
			// The lock is a child of the theme and sends OnUnlockTheme to that theme.
			theme.locked = Button("Theme" + i + "Lock", theme, "OnUnlockTheme", theme.gameObject);
		}

		StoreManager store = Obj("Store").AddComponent<StoreManager>();
		store.coins = panelCoins;
		store.popup = popup;
		store.popupMsg = popupText;
		// The out arguments fill the row's max marker, coin and price fields on the store. The
		// return value is the row's four level bars.
		store.unbreak = StoreRow(store, "Unbreak", "OnUnbreak", out store.unbreakMax, out store.unbreakCoin, out store.txtUnbreakCoins);
		store.shrink = StoreRow(store, "Shrink", "OnShrink", out store.shrinkMax, out store.shrinkCoin, out store.txtShrinkCoins);
		store.slow = StoreRow(store, "Slow", "OnSlowDown", out store.slowMax, out store.SlowCoin, out store.txtSlowCoins);
		store.magnet = StoreRow(store, "Magnet", "OnMagnet", out store.magnetMax, out store.magnetCoin, out store.txtMagnetCoins);
		// The close button lives in the shared popup but reports to the store.
		Button("PopupCloseButton", store, "OnHidePopup", popup);
		// Shares panelCoins, so a refresh through UpgradePanelHandler writes the same label the
		// store and themes use.
		store.gameObject.AddComponent<UpgradePanelHandler>().coins = panelCoins;

		// Each toggle sends its message to its own object and has one kind flag set.
		Toggle("SoundToggle", "OnSoundButtonClicked").isSound = true;
		Toggle("MusicToggle", "OnSFXButtonClicked").isSFX = true;
		Toggle("VibrateToggle", "OnVibrateButtonClicked").isVibrate = true;

		GameObject shop = Obj("Shop");
		IAPComboUI iap = shop.AddComponent<IAPComboUI>();
		iap.msgText = Text("ShopMessage", shop);
		iap.IAPPanel = Obj("PackList", shop, active: false);
		iapManager packs = shop.AddComponent<iapManager>();
		// Sized to the three pack buttons built below, so packDetails[i - 1] labels the button for
		// purchaseProduct_i.
		packs.packDetails = new tk2dTextMesh[3];
		for (int i = 1; i <= 3; i++) {
			Button("Pack" + i + "Button", iap, "purchaseProduct_" + i, iap.IAPPanel);
			packs.packDetails[i - 1] = Text("Pack" + i + "Details", iap.IAPPanel);
		}
		// The loader starts hidden, with its text and spinner under it.
		iap.loader = Obj("Loader", shop, active: false);
		iap.loaderText = Text("LoaderText", iap.loader);
		Loading spinner = Obj("Spinner", iap.loader).AddComponent<Loading>();
		spinner.speed = 360;
		spinner.direction = 1;
		shop.AddComponent<AdColonyConFig>();
		Button("WatchVideoButton", iap, "WatchVideoAd", shop);
		Button("ShopBackButton", iap, "OnBack", shop);
	}

	static void BuildGame()
	{
		// The camera's orthographicSize is half the view height, so the view is 28.5 units tall,
		// centred at y 0.
		GameObject cam = Obj("MainCamera", tag: "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 14.25f;

		GameManagerScript gm = Obj("GameManager").AddComponent<GameManagerScript>();
		gm.hurdlesParent = Obj("HurdlesParent").AddComponent<MoveHurdleParent>().transform;
		// A wide trigger 20 units below the centre, tagged so it can be told apart from other
		// colliders.
		BoxCollider2D resetter = Obj("HurdleResetter", y: -20, tag: "Hurdle_Resetter").AddComponent<BoxCollider2D>();
		resetter.size = new Vector2(40, 2);
		resetter.isTrigger = true;

		// Hurdle 1 leaves a gap in the middle, hurdle 2 on the left; each coin sits in the gap. The
		// pieces of a hurdle stand a little apart in y, so that only one reaches the resetter first.
		gm.hurdlePrefabs = new[] { Hurdle(1, 0, 7, -5.5f, 5.5f), Hurdle(2, -6.5f, 13, 2.5f) };
		// One coin prefab, built at the origin with no parent.
		gm.coins = new[] { EnginePlayer.Prefab(Coin(null, 0)) };
		// The ids match PowerScript's meaning, not the array order: Magnet is 4 and SlowDown is 3.
		gm.powers = new[] { Power("Unbreakable", 1), Power("Shrink", 2), Power("Magnet", 4), Power("SlowDown", 3) };
		gm.highScorePrefab = EnginePlayer.Prefab(Obj("HighScore", y: 15, tag: "HighScore"));
		gm.highScorePrefab.AddComponent<MoveBGPattern>();
		gm.promotionalImage = new Texture2D("PromotionalImage");

		gm.Score = Text("Score", null, "SCORE");
		gm.scoreBar = Sprite(Obj("ScoreBar")).gameObject;
		gm.scoreBarCoin = Obj("ScoreBarCoin");
		// Nested under the score bar and the coin icon, so they hide with them.
		gm.scoreDisplay = Text("ScoreDisplay", gm.scoreBar, "0");
		gm.stars = Text("Stars", gm.scoreBarCoin, "0");
		gm.resumeCounter = Text("ResumeCounter", null);
		gm.powerTimer = Text("PowerTimer", null, "0");
		gm.powerTimer.gameObject.AddComponent<Animator>();
		// The second background sits 28.49 above the first, just under the 28.5-unit view height,
		// so the two tile vertically.
		gm.BG1 = Background("Background1", 0);
		gm.BG2 = Background("Background2", 28.49f);
		gm.helpForSwipeContent = Obj("SwipeHelp");
		// The start button is a child of the swipe help and sends startGame to the game manager.
		Button("TapToStartButton", gm, "startGame", gm.helpForSwipeContent);

		// One particle prefab, shared by all five balls.
		GameObject coinParticle = EnginePlayer.Prefab(Particles("CoinParticles", null));
		coinParticle.tag = "CoinParticles";
		// Select's index gives playerId 1 to 5, in order: WoodBall is 1 and DiamondBall is 5.
		GameObject[] balls = new[] { "WoodBall", "GlassBall", "StoneBall", "MetalBall", "DiamondBall" }
			.Select((name, i) => Ball(name, i + 1, coinParticle)).ToArray();
		gm.woodBall = balls[0];
		gm.glassBall = balls[1];
		gm.stoneBall = balls[2];
		gm.metalBall = balls[3];
		gm.diamondBall = balls[4];
		// The wood ball is the starting player.
		gm.player = balls[0].transform;

		GUIManagerScript gui = Obj("GUIManager").AddComponent<GUIManagerScript>();
		// The pause button is a child of the score bar and starts hidden.
		gm.pauseButton = Button("PauseButton", gui, "OnPause", gm.scoreBar);
		gm.pauseButton.SetActive(false);
		gui.pausePanel = Obj("PausePanel", gui.gameObject, active: false);
		Button("ResumeButton", gui, "OnResume", gui.pausePanel);
		Button("PauseHomeButton", gui, "OnHome", gui.pausePanel);
		gui.gameOverPanel = Obj("GameOverPanel", gui.gameObject, active: false);
		GameOverScript gameOver = gui.gameOverPanel.AddComponent<GameOverScript>();
		gameOver.currentScoreLabel = Text("GameOverScore", gui.gameOverPanel);
		gameOver.collectedStar = Text("GameOverStars", gui.gameOverPanel);
		gameOver.mask = Sprite(Obj("GameOverMask", gui.gameOverPanel));
		Button("PlayAgainButton", gui, "OnPlayAgain", gui.gameOverPanel);
		Button("HomeButton", gui, "OnHome", gui.gameOverPanel);
		// The share buttons report to the game-over script, not to the GUI manager.
		Button("FacebookButton", gameOver, "OnFB", gui.gameOverPanel);
		Button("TwitterButton", gameOver, "OnTwitter", gui.gameOverPanel);
		Button("InstagramButton", gameOver, "OnInsta", gui.gameOverPanel);

		BonusPathController bonus = Obj("BonusPathController").AddComponent<BonusPathController>();
		bonus.bonusPath = Obj("BonusPath");
		// Ten coins stacked up the path at y 0, 3, ..., 27. They are added before the path goes to
		// Prefab, so the path already holds them then.
		for (int i = 0; i < 10; i++) {
			Coin(bonus.bonusPath, i * 3);
		}
		EnginePlayer.Prefab(bonus.bonusPath);

		Obj("FBSocialManager", tag: "FBSocialManager").AddComponent<MyFB>();
		Obj("TwitterSocialManager", tag: "TwitterSocialManager").AddComponent<MyTwitter>();
		Obj("InstaSocialManager", tag: "InstaSocialManager").AddComponent<MyInsta>();
	}

	/// <summary>
	/// Positions are local, so x and y are offsets from the parent, or world values when there is
	/// no parent. The tag is set when the object is created, and the object is turned off only
	/// after it has been parented.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		if (!active) {
			go.SetActive(false);
		}
		return go;
	}

	static tk2dTextMesh Text(string name, GameObject parent, string text = "")
	{
		tk2dTextMesh mesh = Obj(name, parent).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>
	/// Returns the button's GameObject, not the tk2dButton. With a null parent the button sits at
	/// the root.
	/// </summary>
	static GameObject Button(string name, Component target, string message, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		tk2dButton button = go.AddComponent<tk2dButton>();
		button.targetObject = target.gameObject;
		button.messageName = message;
		return go;
	}

	/// <summary>
	/// The sprite is named after its object.
	/// </summary>
	static SpriteRenderer Sprite(GameObject go)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite(go.name);
		return renderer;
	}

	/// <summary>
	/// Builds one store row under the store: a hidden max marker, a coin holding the button, a
	/// price label starting at "500", and four hidden bars named power + "Bar1" to "Bar4".
	/// </summary>
	static GameObject[] StoreRow(StoreManager store, string power, string message, out GameObject max, out GameObject coin, out tk2dTextMesh price)
	{
		GameObject row = Obj(power, store.gameObject);
		max = Obj(power + "Max", row, active: false);
		coin = Obj(power + "Coin", row);
		// The row's coin is what the finger taps; it hides at max, so a maxed row takes no tap.
		Button(power + "Button", store, message, coin);
		price = Text(power + "Price", row, "500");
		return Enumerable.Range(1, 4).Select(i => Obj(power + "Bar" + i, row, active: false)).ToArray();
	}

	/// <summary>
	/// The button targets the toggle's own object, so its message reaches the ToggleBtnScript
	/// there. The On and Off sprites are named after the toggle.
	/// </summary>
	static ToggleBtnScript Toggle(string name, string message)
	{
		GameObject go = Obj(name);
		Sprite(go);
		ToggleBtnScript toggle = go.AddComponent<ToggleBtnScript>();
		toggle.OnButton = new Sprite(name + "On");
		toggle.OffButton = new Sprite(name + "Off");
		tk2dButton button = go.AddComponent<tk2dButton>();
		button.targetObject = go;
		button.messageName = message;
		return toggle;
	}

	/// <summary>
	/// Pieces stack upward at y 0, 0.6, 1.2 and so on. Hurdle 1 has width 7 at x -5.5 and 5.5, so
	/// it spans -9 to -2 and 2 to 9, leaving a gap from -2 to 2 with the coin at 0. Hurdle 2 has
	/// width 13 at x 2.5, so it spans -4 to 9, and its coin at -6.5 falls in the open left side.
	/// </summary>
	static Hurdle_Script Hurdle(int id, float coinX, float width, params float[] pieceXs)
	{
		Hurdle_Script hurdle = Obj("Hurdle" + id).AddComponent<Hurdle_Script>();
		hurdle.hurdleId = id;
		hurdle.coinPosition = Obj("CoinSpot", hurdle.gameObject, coinX).transform;
		for (int i = 0; i < pieceXs.Length; i++) {
			GameObject piece = Obj("HurdlePiece", hurdle.gameObject, pieceXs[i], i * 0.6f);
			Sprite(piece);
			piece.AddComponent<BoxCollider2D>().size = new Vector2(width, 1.5f);
			piece.AddComponent<Rigidbody2D>().fixedAngle = true;
			piece.AddComponent<HurdleChildScript>();
		}
		EnginePlayer.Prefab(hurdle.gameObject);
		return hurdle;
	}

	/// <summary>
	/// A trigger circle tagged Coin. The magnet pull finds coins by this tag.
	/// </summary>
	static GameObject Coin(GameObject parent, float y)
	{
		GameObject coin = Obj("Coin", parent, 0, y, tag: "Coin");
		Sprite(coin);
		coin.AddComponent<CircleCollider2D>().isTrigger = true;
		return coin;
	}

	/// <summary>
	/// The power's object goes to Prefab first, and the sprite, PowerScript and trigger collider
	/// are then added to what Prefab returns.
	/// </summary>
	static GameObject Power(string name, int powerId)
	{
		GameObject power = EnginePlayer.Prefab(Obj(name, tag: "Power"));
		Sprite(power);
		power.AddComponent<PowerScript>().powerId = powerId;
		CircleCollider2D collider = power.AddComponent<CircleCollider2D>();
		collider.radius = 0.6f;
		collider.isTrigger = true;
		return power;
	}

	static MoveBGPattern Background(string name, float y)
	{
		GameObject bg = Obj(name, y: y);
		Sprite(bg);
		bg.AddComponent<ObjectTransformation>();
		return bg.AddComponent<MoveBGPattern>();
	}

	static GameObject Particles(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<ParticleEmitter>();
		go.AddComponent<ParticleRenderer>();
		go.AddComponent<ParticleSortingLayer>();
		return go;
	}

	/// <summary>
	/// Balls start hidden at y -8, tagged Player. The fire particles and trail are children whose
	/// ParticleObjectScript targets the ball.
	/// </summary>
	static GameObject Ball(string name, int playerId, GameObject coinParticle)
	{
		GameObject ball = Obj(name, y: -8, active: false, tag: "Player");
		Sprite(ball);
		ball.AddComponent<CircleCollider2D>().radius = 0.75f;
		OwnPlayer player = ball.AddComponent<OwnPlayer>();
		player.playerId = playerId;
		player.coinParticle = coinParticle;
		player.fireParticle = Particles("Particles", ball);
		player.fireParticle.AddComponent<ParticleObjectScript>().targetObject = ball.transform;
		player.trailRenderer = Obj("Trail", ball);
		player.trailRenderer.AddComponent<TrailRenderer>();
		player.trailRenderer.AddComponent<ParticleSortingLayer>();
		player.trailRenderer.AddComponent<ParticleObjectScript>().targetObject = ball.transform;
		return ball;
	}
}
