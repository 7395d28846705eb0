/*
 * Unlock button for one theme: OnEnable hides the lock overlay when DataManager already lists
 * themeId, and OnUnlockTheme either charges requiredCoin, saves the unlock and refreshes
 * ThemeSelection's coin label, or opens ThemeSelection's popup with the shortfall.
 */
using UnityEngine;

public class Theme : MonoBehaviour {

	public GameObject	locked;
	public int			themeId;
	public int			requiredCoin;


	private void OnEnable()
	{
		if (DataManager.isThemeUnlocked (themeId)) {
			locked.SetActive(false);
		}
	}

	public void unlockTheme ()
	{
		locked.SetActive(false);
		DataManager.unlockTheme (themeId);
	}

	void OnUnlockTheme ()
	{
		int totalCoins = DataManager.getTotalCoins ();
		if (totalCoins >= requiredCoin) {
			DataManager.updateTotalCoins (totalCoins - requiredCoin);
			unlockTheme ();
			ThemeSelection.instance.coins.text = "" + DataManager.getTotalCoins();
		} else {
			ThemeSelection.instance.showPopup (requiredCoin - totalCoins);
		}

	}


}
