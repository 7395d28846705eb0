/*
 * Keeps a settings button's sprite in step with one saved setting and flips that setting on click.
 * Awake chooses the setting from the flags, vibrate first, then isSFX, then isSound, so only one
 * flag takes effect. Each click handler passes SoundManager the opposite of the current
 * DataManager value, then reads DataManager again for the sprite, so the sprite shows what was
 * saved.
 */
using UnityEngine;

public class ToggleBtnScript : MonoBehaviour 
{
	public Sprite OnButton;
	public Sprite OffButton;
	public bool	isSFX;
	public bool isVibrate;
	public bool isSound;
	
	bool initialState;
	
	void Awake () 
	{
		if(isVibrate)
			setVibrateStatus();
		else if(isSFX)
			setMusicStatus();
		else if (isSound) {
			setSoundStatus();
		}
	}

	private void setSoundStatus ()
	{
		if (DataManager.IsSoundEnable())
			GetComponent<SpriteRenderer>().sprite = OnButton;
		else
			GetComponent<SpriteRenderer>().sprite = OffButton;
	}
	
	/// <summary>
	/// isSFX is read through IsSfxEnable here and changed through SoundManager.SetMusic in
	/// OnSFXButtonClicked.
	/// </summary>
	void setMusicStatus ()
	{
		if(DataManager.IsSfxEnable())
			GetComponent<SpriteRenderer>().sprite = OnButton;
		else
			GetComponent<SpriteRenderer>().sprite = OffButton;
	}
	
	void setVibrateStatus ()
	{
		if(DataManager.IsVibrateEnable())
			GetComponent<SpriteRenderer>().sprite = OnButton;
		else
			GetComponent<SpriteRenderer>().sprite = OffButton;
	}

	public void OnSoundButtonClicked ()
	{
		LogManager.DebugMessage ("Sound");
		if(DataManager.IsSoundEnable())
			SoundManager.instance.SetSound(false);
		else
			SoundManager.instance.SetSound(true);
		
		
		setSoundStatus ();
	}
	

	public void OnVibrateButtonClicked()
	{
		LogManager.DebugMessage ("Vibrate");
		if(DataManager.IsVibrateEnable())
			SoundManager.instance.SetVibrate(false);
		else
			SoundManager.instance.SetVibrate(true);

		
		setVibrateStatus ();
	}

	public void OnSFXButtonClicked()
	{
		LogManager.DebugMessage ("SFX");
		if(DataManager.IsSfxEnable())
			SoundManager.instance.SetMusic(false);
		else
			SoundManager.instance.SetMusic(true);

		setMusicStatus ();
	}


}
