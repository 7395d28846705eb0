using UnityEngine;

/// <summary>
/// The menu's coin total and message box; the background music starts when the menu opens.
/// </summary>
public class UiManager : MonoBehaviour
{
	public static UiManager instance;
	public tk2dTextMesh coinsDisplay;
	public GameObject messageBox;
	public tk2dTextMesh messageText;

	public bool IsVideoAdShownFromShop { get; set; }

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		SoundManager.instance.PlayBackgroundSound();
	}

	public void ShowMessageBoxWithMessage (string message)
	{
		messageText.text = message;
		messageBox.SetActive(true);
	}

	void OnHideMessageBox ()
	{
		messageBox.SetActive(false);
	}
}
