/*
 * Opens a tweet page whose text, escaped for the address, gives the current score.
 */
using System;
using UnityEngine;

public class MyTwitter : MonoBehaviour
{
	const string TWEET_ADDRESS = "https://twitter.com/intent/tweet?text=";

	public void OnTwitterButtonClick ()
	{
		Application.OpenURL(TWEET_ADDRESS + Uri.EscapeDataString("I scored " + DataManager.getCurrentScore() + " points!"));
	}
}
