using System;
using UnityEngine;

public class MyInsta : MonoBehaviour
{
	const string SHARE_ADDRESS = "instagram://library?AssetPath=";

	/// <summary>
	/// Shares the promotional picture that GameManagerScript handed on, with the score as caption.
	/// </summary>
	public void OnInstaButtonClick ()
	{
		Application.OpenURL(SHARE_ADDRESS + Uri.EscapeDataString(DataManager.image.name)
			+ "&InstagramCaption=" + Uri.EscapeDataString("I scored " + DataManager.getCurrentScore() + " points!"));
	}
}
