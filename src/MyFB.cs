/*
 * Posts the saved current score to the Facebook feed.
 */
using UnityEngine;
using Facebook;

public class MyFB : MonoBehaviour
{
	public void OnFbButtonClick ()
	{
		FB.Feed("My score", "I scored " + DataManager.getCurrentScore() + " points!");
	}
}
