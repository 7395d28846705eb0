/*
 * Plays the game's music and sound effects from one persistent object, and keeps the music, sound
 * and vibration switches in step with DataManager. Awake keeps the first instance across scene
 * loads and creates the analytics object if none exists by that name. OnEnable reloads the three
 * switches from storage. Each effect method plays only while isSoundOn is set, and the background
 * track only while isMusicOn is set.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	
	public AudioSource gameBG;
	public AudioSource CrashSound;
	public AudioSource ShotgunSound;
	public AudioSource ShrinkSound;
	public AudioSource MagnetSound;
	public AudioSource SlowSound;
	public AudioSource UnbreakSound;
	public AudioSource UpgradeSound;
	public AudioSource SelectSound;
	public AudioSource ReadyToGoSound;
	public AudioSource ChangeThemeSound;
	public AudioSource CoinSound;
	
	public bool isSoundOn;
	public bool isMusicOn;
	public bool isVibrateOn;
	
	public GameObject analyticsPrefab;
	/// <summary>
	/// Stays as set in the inspector when an object named GoogleAnalytics already exists, because
	/// Awake fills it only after creating one.
	/// </summary>
	public GoogleAnalyticsV3 analytics;
	
	string SOUND_ON_OFF_KEY = "BALLS_GAME_SOUND";

	void Awake()
	{
		// Loading a scene that holds one again keeps the first persistent copy and drops the new one.
		if (instance) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		if (!GameObject.Find("GoogleAnalytics")) {
			GameObject innerObj = Instantiate(analyticsPrefab) as GameObject;
			innerObj.name = "GoogleAnalytics";
			// The session runs on the copy just made, not on the prefab.
			analytics = innerObj.GetComponent<GoogleAnalyticsV3>();
			analytics.StartSession();
		}
	}
	
	void OnEnable()
	{
		SetSoundStatus();
	}
	
	/// <summary>
	/// The music switch is stored through DataManager's Sfx setter and read back by SetSoundStatus
	/// from IsSfxEnable, so these two must stay paired. Turning the switch off stops the background
	/// track.
	/// </summary>
	public void SetMusic(bool isOn)
	{
		DataManager.SetSfx(isOn);
		isMusicOn = isOn;
		if (isOn) {
			PlayBackgroundSound();
		} else {
			StopAllSound();
		}
	}
	
	public void SetSound(bool isOn)
	{
		isSoundOn = isOn;
		DataManager.SetSound(isOn);
	}
	
	public void SetVibrate(bool isOn)
	{
		isVibrateOn = isOn;
		DataManager.SetVibrate(isOn);
	}
	
	public void SetSoundStatus()
	{
		isMusicOn = DataManager.IsSfxEnable();
		isSoundOn = DataManager.IsSoundEnable();
		isVibrateOn = DataManager.IsVibrateEnable();
	}
	
	public void StopAllSound()
	{
		if (gameBG) {
			gameBG.Stop();
		}
	}
	
	public void PlayBackgroundSound()
	{
		if (!isMusicOn) {
			return;
		}
		
		// Stopping first makes the track restart from its beginning rather than continue where it
		// was.
		StopAllSound();
		gameBG.Play();
	} 
	
	public void PauseBackgroundSound()
	{
		gameBG.Pause();
	}
	
	public void PlayChangeThemeSound()
	{
		if (!isSoundOn) {
			return;
		}
		ChangeThemeSound.Play();
	}
	
	public void PlayCrashSound()
	{
		if (!isSoundOn) {
			return;
		}
		CrashSound.Play();
	}
	
	public void PlayShotgunSound()
	{
		if (!isSoundOn) {
			return;
		}
		ShotgunSound.Play();
	}
	
	public void PlayShrinkSound()
	{
		if (!isSoundOn) {
			return;
		}
		ShrinkSound.Play();
	}
	
	public void PlayMagnetSound()
	{
		if (!isSoundOn) {
			return;
		}
		MagnetSound.Play();
	}
	public void PlayUpgradeSound()
	{
		if (!isSoundOn) {
			return;
		}
		UpgradeSound.Play();
	}
	
	public void PlaySelectSound()
	{
		if (!isSoundOn) {
			return;
		}
		SelectSound.Play();
	}
	
	public void PlayReadyToGoSound()
	{
		if (!isSoundOn) {
			return;
		}
		ReadyToGoSound.Play();
	}
	
	public void PlayUnbreakSound()
	{
		if (!isSoundOn) {
			return;
		}
		UnbreakSound.Play();
	}
	
	public void PlaySlowSound()
	{
		if (!isSoundOn) {
			return;
		}
		SlowSound.Play();
	}	
	
	public void PlayCoinSound()
	{
		if (!isSoundOn) {
			return;
		}
		CoinSound.Play();
	}	
	
	void OnApplicationQuit()
	{
	}
}
