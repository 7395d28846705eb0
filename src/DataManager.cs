/*
 * Each saved value has a getter and a setter over one PlayerPrefs key, and every getter supplies a
 * default, so a fresh install reads as no coins, each power-up at Constant.DEFAULT_POWER_TIME
 * seconds, sound, effects and vibration on, and theme 1. Writes go straight to PlayerPrefs, and
 * the image field is the only value held in memory here. The end-of-run updates also fold into
 * lasting totals: the best score and the coin total.
 */
using UnityEngine;

/// <summary>
/// Saved state on PlayerPrefs: coins, power-up times in seconds, switches, themes and the last run.
/// </summary>
public static class DataManager
{
	/// <summary>
	/// These key strings are the saved-data format, so renaming one leaves values saved under the
	/// old key unread.
	/// </summary>
	const string TOTAL_COINS = "TOTAL_COINS";
	const string UNBREAK_TIME = "UNBREAK_TIME";
	const string SHRINK_TIME = "SHRINK_TIME";
	const string SLOW_TIME = "SLOW_TIME";
	const string MAGNET_TIME = "MAGNET_TIME";
	const string SOUND = "SOUND";
	const string SFX = "SFX";
	const string VIBRATE = "VIBRATE";
	const string CURRENT_THEME = "CURRENT_THEME";
	/// <summary>
	/// This is a prefix with the theme id appended, e.g. THEME_UNLOCKED_3 for theme 3.
	/// </summary>
	const string THEME_UNLOCKED = "THEME_UNLOCKED_";
	const string CURRENT_SCORE = "CURRENT_SCORE";
	const string HIGH_SCORE = "ARCADE_HIGH_SCORE";
	const string CURRENT_COIN = "CURRENT_COIN";
	const string GAME_PLAYED = "GAME_PLAYED";

	/// <summary>The promotional picture that the game hands on for sharing.</summary>
	public static Texture2D image;

	public static int getTotalCoins () { return PlayerPrefs.GetInt(TOTAL_COINS, 0); }
	/// <summary>
	/// This overwrites the total, so callers add to getTotalCoins themselves, as updateBallsStar
	/// does.
	/// </summary>
	public static void updateTotalCoins (int coins) { PlayerPrefs.SetInt(TOTAL_COINS, coins); }

	/// <summary>
	/// A power-up whose time was never stored reads as DEFAULT_POWER_TIME, 5 seconds.
	/// </summary>
	public static int getUnbreackTime () { return PlayerPrefs.GetInt(UNBREAK_TIME, Constant.DEFAULT_POWER_TIME); }
	public static int getShrinkTime () { return PlayerPrefs.GetInt(SHRINK_TIME, Constant.DEFAULT_POWER_TIME); }
	public static int getSlowTime () { return PlayerPrefs.GetInt(SLOW_TIME, Constant.DEFAULT_POWER_TIME); }
	public static int GetMagnetTime () { return PlayerPrefs.GetInt(MAGNET_TIME, Constant.DEFAULT_POWER_TIME); }
	public static void updateUnbreackTime (int seconds) { PlayerPrefs.SetInt(UNBREAK_TIME, seconds); }
	public static void updateShrinkTime (int seconds) { PlayerPrefs.SetInt(SHRINK_TIME, seconds); }
	public static void updateSlowTime (int seconds) { PlayerPrefs.SetInt(SLOW_TIME, seconds); }
	public static void UpdateMagnetTime (int seconds) { PlayerPrefs.SetInt(MAGNET_TIME, seconds); }

	/// <summary>
	/// An unset switch reads as on, and any stored value other than 1 reads as off.
	/// </summary>
	public static bool IsSoundEnable () { return PlayerPrefs.GetInt(SOUND, 1) == 1; }
	public static bool IsSfxEnable () { return PlayerPrefs.GetInt(SFX, 1) == 1; }
	public static bool IsVibrateEnable () { return PlayerPrefs.GetInt(VIBRATE, 1) == 1; }
	public static void SetSound (bool isOn) { PlayerPrefs.SetInt(SOUND, isOn ? 1 : 0); }
	public static void SetSfx (bool isOn) { PlayerPrefs.SetInt(SFX, isOn ? 1 : 0); }
	public static void SetVibrate (bool isOn) { PlayerPrefs.SetInt(VIBRATE, isOn ? 1 : 0); }

	/// <summary>
	/// An unset current theme reads as 1, the theme that is open from the start.
	/// </summary>
	public static int getCurrentTheme () { return PlayerPrefs.GetInt(CURRENT_THEME, 1); }

	/// <summary>Theme 1 is open from the start.</summary>
	public static bool isThemeUnlocked (int themeId) { return themeId == 1 || PlayerPrefs.GetInt(THEME_UNLOCKED + themeId, 0) == 1; }

	/// <summary>Nothing else picks a theme, so the theme unlocked last is the one played.</summary>
	public static void unlockTheme (int themeId)
	{
		PlayerPrefs.SetInt(THEME_UNLOCKED + themeId, 1);
		PlayerPrefs.SetInt(CURRENT_THEME, themeId);
	}

	public static void updateArcadeModeScore (int score)
	{
		PlayerPrefs.SetInt(CURRENT_SCORE, score);
		// With a high score of 120, a score of 150 updates both keys, while a score of 120 updates
		// only the current score because a tie is not higher.
		if (score > getArcadeModeHighScore()) {
			PlayerPrefs.SetInt(HIGH_SCORE, score);
		}
	}

	public static int getArcadeModeHighScore () { return PlayerPrefs.GetInt(HIGH_SCORE, 0); }
	public static int getCurrentScore () { return PlayerPrefs.GetInt(CURRENT_SCORE, 0); }

	/// <summary>Keeps the run's coins and adds them to the total.</summary>
	public static void updateBallsStar (int stars)
	{
		PlayerPrefs.SetInt(CURRENT_COIN, stars);
		// Each call adds again, so calling this twice for one run counts its coins twice.
		updateTotalCoins(getTotalCoins() + stars);
	}

	public static int getCurrentCoin () { return PlayerPrefs.GetInt(CURRENT_COIN, 0); }

	public static void SetGameAsPlayed () { PlayerPrefs.SetInt(GAME_PLAYED, 1); }

	/// <summary>The current theme's sprite for an object, by the object's name, e.g. Theme2/HurdlePiece.</summary>
	public static Sprite getTransformAccordingToTheme (GameObject obj)
	{
		// The theme is read on every call, and the object's name must match a sprite in that
		// theme's folder.
		return Resources.Load<Sprite>("Theme" + getCurrentTheme() + "/" + obj.name);
	}
}
