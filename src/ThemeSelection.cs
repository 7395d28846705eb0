/*
 * Holds the theme screen's coin label, shortfall popup and a dark mask faded by coroutines;
 * instance is set in OnEnable so Theme and StoreManager can reach it, and stays unset until this
 * object is first enabled.
 */
using UnityEngine;
using System.Collections;

public class ThemeSelection : MonoBehaviour {

	public static ThemeSelection instance;
	
	public tk2dTextMesh coins;
	public tk2dTextMesh popupMsg;
	public GameObject popup;
	public SpriteRenderer mask;
	Color maskOpacity;

	void OnEnable () {
		instance = this;
		mask.gameObject.SetActive (false);
	}

	void Update () {
	
	}

	public void showPopup (int requiredCoin)
	{
		popup.SetActive (true);
		popupMsg.text = "You Need\nMore "+requiredCoin +" Coins\nTo Unlock This Stage";
		// Alpha is reset to 0 so this fade starts transparent; StartIncreaseOpacity called on its
		// own continues from the current alpha.
		maskOpacity = mask.color;
		maskOpacity.a = 0;
		mask.color = maskOpacity;
		StartIncreaseOpacity ();
	}


	public void StartIncreaseOpacity ()
	{
		mask.gameObject.SetActive (true);
		StartCoroutine (IncreaseMaskOpacity ());
	}
	
	/// <summary>
	/// Adds 0.1 alpha per frame through a new coroutine each step, so a fade from 0 takes about ten
	/// frames.
	/// </summary>
	IEnumerator IncreaseMaskOpacity ()
	{
		yield return 0;
		maskOpacity = mask.color;
		maskOpacity.a += 0.1f;
		mask.color = maskOpacity;
		if (maskOpacity.a < 1) {
			StartCoroutine (IncreaseMaskOpacity ());
		} 
	}
	
	public void StartDecreaseOpacity ()
	{
		StartCoroutine (DecreaseMaskOpacity ());
	}
	
	/// <summary>
	/// Removes 0.05 per frame, about twenty frames from full, then deactivates the mask.
	/// </summary>
	IEnumerator DecreaseMaskOpacity ()
	{
		yield return 0;
		maskOpacity = mask.color;
		maskOpacity.a -= 0.05f;
		mask.color = maskOpacity;
		if (maskOpacity.a > 0) {
			StartCoroutine (DecreaseMaskOpacity ());
		} else {
			mask.gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// With rate 10 the move lasts about 0.1 seconds; Lerp clamps the overshoot of i, so the object
	/// ends at toPos.
	/// </summary>
	IEnumerator playNavigation(GameObject theme, Vector3 toPos)
	{
		float i =0;
		float rate = 10;
		Vector3 fromP = theme.transform.position;
		while (i < 1) {
			i += Time.deltaTime * rate;
			theme.transform.position = Vector3.Lerp(fromP, toPos, i);
			yield return 0;
		}
	}


}
