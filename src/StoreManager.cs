/*
 * Runs the store where coins buy upgrades for four power-ups: unbreak, slow, shrink and magnet. A
 * power-up's saved time in DataManager, minus Constant.DEFAULT_POWER_TIME and divided by
 * timeToUpdate, gives the number of steps bought. That number indexes both the price table and the
 * row of step indicators. OnEnable rebuilds indicators and price labels from saved data, and the
 * On* handlers charge coins through isUpgrationPosibal, light the next indicator and save the
 * longer time. The fourth step switches a power-up to its max display and checks achievements,
 * while a shortfall opens a popup that refuses further purchases until it is hidden.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{




	/// <summary>
	/// Step indicators per power-up, indexed by steps bought; buying at step n activates element n,
	/// so each array needs four elements to match the four prices.
	/// </summary>
	public GameObject[]				unbreak;
	public GameObject[]				slow;
	public GameObject[]				shrink;
	public GameObject[]				magnet;

	/// <summary>
	/// Max markers shown after the fourth step; their active state is also what
	/// CheckForMasterOfPowerUps reads to decide that all four power-ups are maxed.
	/// </summary>
	public GameObject				unbreakMax;
	public GameObject				slowMax;
	public GameObject				shrinkMax;
	public GameObject				magnetMax;
	public GameObject				popup;
	public GameObject				unbreakCoin;
	public GameObject				shrinkCoin;
	public GameObject				SlowCoin;
	public GameObject				magnetCoin;


	public tk2dTextMesh				txtUnbreakCoins;
	public tk2dTextMesh				txtShrinkCoins;
	public tk2dTextMesh				txtSlowCoins;
	public tk2dTextMesh				txtMagnetCoins;
	public tk2dTextMesh				popupMsg;
	public tk2dTextMesh				coins;


	/// <summary>
	/// Balance cached in OnEnable; purchases read the balance from DataManager again instead of
	/// this field.
	/// </summary>
	int								totalCoins;
	/// <summary>
	/// Amount each purchase adds to a saved time, and the divisor that turns that time into a step
	/// count.
	/// </summary>
	int 							timeToUpdate = 5;
	/// <summary>
	/// Price of the next step, indexed by steps already bought: 0 steps costs 500, 3 steps costs
	/// 5000.
	/// </summary>
	int[]							coinsToDiduct = {500,1000,3000,5000};

	/// <summary>
	/// Runs each time the store is shown, so the display follows whatever was saved since the last
	/// visit.
	/// </summary>
	private void OnEnable()
	{
		setInitialStatus ();
		totalCoins = DataManager.getTotalCoins ();
		coins.text = "" + totalCoins;
	}


	/// <summary>
	/// Opens the shortfall popup when the cheapest remaining step among unbreak, slow and shrink
	/// costs more than the cached balance; with all three maxed the price is 0 and no popup
	/// appears.
	/// </summary>
	void initStore ()
	{
		int coins = getMinimumUpgradeValue ();
		if (totalCoins < coins) {
			showPopup (coins - totalCoins);
		}	
	}

	/// <summary>
	/// Replays the purchases already made: a saved time of DEFAULT_POWER_TIME plus 10 gives 2
	/// steps, so indicators 0 and 1 turn on and the price label is written twice with the same
	/// value. Index 3 switches to the max display, which also reruns the achievement checks on
	/// every open.
	/// </summary>
	private void setInitialStatus ()
	{
		int temp = DataManager.getUnbreackTime () - Constant.DEFAULT_POWER_TIME;
		for (int i = 0; i < temp/timeToUpdate; i++) {
			unbreak[i].SetActive(true);
			if(i >= 3){
				setMaxLimitOfUnbreak();
			}else{
				txtUnbreakCoins.text = ""+getPowerUpgradeValue(POWERUPS.UNBREAK);
			}
		}

		temp = DataManager.getSlowTime () - Constant.DEFAULT_POWER_TIME;
		for (int k = 0; k < temp/timeToUpdate; k++) {
			slow[k].SetActive(true);
			if(k >= 3){
				setMaxLimitOfSlow();
			}else{
				txtSlowCoins.text = ""+getPowerUpgradeValue(POWERUPS.SLOW);
			}
		}

		temp = DataManager.getShrinkTime () - Constant.DEFAULT_POWER_TIME;
		for (int j = 0; j < temp/timeToUpdate; j++) {
			shrink[j].SetActive(true);
			if(j >= 3){
				setMaxLimitOfShrink();
			}else{
				txtShrinkCoins.text = ""+getPowerUpgradeValue(POWERUPS.SHRINK);
			}
		}

		temp = DataManager.GetMagnetTime () - Constant.DEFAULT_POWER_TIME;
		for (int t = 0; t < temp/timeToUpdate; t++) {
			magnet[t].SetActive(true);
			if(t >= 3){
				SetMaxLimitOfMagnet();
			}else{
				txtMagnetCoins.text = ""+getPowerUpgradeValue(POWERUPS.MAGNET);
			}
		}
	}

	/// <summary>
	/// Only unbreak, slow and shrink are compared here. The result is the price of the step for
	/// whichever of these has the fewest steps bought, or 0 once all three are maxed.
	/// </summary>
	int getMinimumUpgradeValue ()
	{
		int temp1 = DataManager.getUnbreackTime () - Constant.DEFAULT_POWER_TIME;
		int temp2 = DataManager.getSlowTime () - Constant.DEFAULT_POWER_TIME;
		int temp3 = DataManager.getShrinkTime () - Constant.DEFAULT_POWER_TIME;

		int temp = 0;

		if (temp1 < temp2) {
			if(temp1 < temp3)
				temp = temp1;
			else
				temp = temp3;
		}else{
			if(temp2 < temp3)
				temp = temp2;
			else
				temp = temp3;
		}

		temp = temp / timeToUpdate;
		// The index is the step count of the least upgraded power-up. If all three are at four
		// steps nothing is left to buy, and the price is 0.
		return temp < coinsToDiduct.Length ? coinsToDiduct [temp] : 0;
	}

	/// <summary>
	/// Matches the raw saved time, not the time minus DEFAULT_POWER_TIME, against exactly 5, 10, 15
	/// and 20 to pick the four prices in order; any other value gives 0.
	/// </summary>
	int getPowerUpgradeValue (POWERUPS power)
	{
		switch (power) {
		case POWERUPS.UNBREAK :
			if (DataManager.getUnbreackTime() == 5) {
				return coinsToDiduct [0];
			}else if(DataManager.getUnbreackTime() == 10) {
				return coinsToDiduct [1];
			} else if (DataManager.getUnbreackTime() == 15) {
				return coinsToDiduct [2];
			} else if (DataManager.getUnbreackTime() == 20) {
				return coinsToDiduct [3];
			}
			break;
		case POWERUPS.SHRINK :
			if (DataManager.getShrinkTime() == 5) {
				return coinsToDiduct [0];
			}else if(DataManager.getShrinkTime() == 10) {
				return coinsToDiduct [1];
			} else if (DataManager.getShrinkTime() == 15) {
				return coinsToDiduct [2];
			} else if (DataManager.getShrinkTime() == 20) {
				return coinsToDiduct [3];
			}
			break;
		case POWERUPS.SLOW :
			if (DataManager.getSlowTime() == 5) {
				return coinsToDiduct [0];
			}else if(DataManager.getSlowTime() == 10) {
				return coinsToDiduct [1];
			} else if (DataManager.getSlowTime() == 15) {
				return coinsToDiduct [2];
			} else if (DataManager.getSlowTime() == 20) {
				return coinsToDiduct [3];
			}
			break;
		case POWERUPS.MAGNET :
			if (DataManager.GetMagnetTime() == 5) {
				return coinsToDiduct [0];
			}else if(DataManager.GetMagnetTime() == 10) {
				return coinsToDiduct [1];
			} else if (DataManager.GetMagnetTime() == 15) {
				return coinsToDiduct [2];
			} else if (DataManager.GetMagnetTime() == 20) {
				return coinsToDiduct [3];
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// Buys the next unbreak step: with temp 5 the position is 1, so 1000 coins are charged,
	/// indicator 1 turns on and DEFAULT_POWER_TIME plus 10 is saved. The label is refreshed after
	/// the save, so it reads the new time, and the coin panel is refreshed whether or not the
	/// purchase succeeded.
	/// </summary>
	void OnUnbreak ()
	{
		int temp = DataManager.getUnbreackTime () - Constant.DEFAULT_POWER_TIME;
		int timePosition = (temp / timeToUpdate);
		if (isUpgrationPosibal (coinsToDiduct [timePosition])) {
			unbreak[timePosition].SetActive(true);

			if(timePosition >= 3){
				DataManager.updateUnbreackTime(temp +  timeToUpdate + Constant.DEFAULT_POWER_TIME);
				setMaxLimitOfUnbreak();
			}else{
				DataManager.updateUnbreackTime(temp +  timeToUpdate + Constant.DEFAULT_POWER_TIME);
				txtUnbreakCoins.text = ""+getPowerUpgradeValue(POWERUPS.UNBREAK);
			}
		}
		UpgradePanelHandler.instance.DisplayCoins ();
	}

	/// <summary>
	/// Same sequence as OnUnbreak, applied to the slow time, indicators and label.
	/// </summary>
	void OnSlowDown ()
	{
		int temp = DataManager.getSlowTime () - Constant.DEFAULT_POWER_TIME;
		int timePosition = (temp / timeToUpdate);
		if (isUpgrationPosibal (coinsToDiduct[timePosition])) {
			slow[timePosition].SetActive(true);

			if(timePosition >= 3){
				DataManager.updateSlowTime(temp +  timeToUpdate + Constant.DEFAULT_POWER_TIME);
				setMaxLimitOfSlow();
			}else{
				DataManager.updateSlowTime(temp +  timeToUpdate + Constant.DEFAULT_POWER_TIME);
				txtSlowCoins.text = ""+getPowerUpgradeValue(POWERUPS.SLOW);
			}
		} 
		UpgradePanelHandler.instance.DisplayCoins ();
	}

	/// <summary>
	/// Same sequence as OnUnbreak, applied to shrink.
	/// </summary>
	void OnShrink ()
	{
		int temp = DataManager.getShrinkTime () - Constant.DEFAULT_POWER_TIME;

		int timePosition = (temp / timeToUpdate);
		if (isUpgrationPosibal (coinsToDiduct[timePosition])) {
			shrink[timePosition].SetActive(true);

			if(timePosition >= 3){
				DataManager.updateShrinkTime(temp +  timeToUpdate + Constant.DEFAULT_POWER_TIME);
				setMaxLimitOfShrink();
			}else{
				DataManager.updateShrinkTime(temp +  timeToUpdate + Constant.DEFAULT_POWER_TIME);
				txtShrinkCoins.text = ""+getPowerUpgradeValue(POWERUPS.SHRINK);
			}
		} 
		UpgradePanelHandler.instance.DisplayCoins ();
	}

	/// <summary>
	/// Same sequence as OnUnbreak, applied to magnet.
	/// </summary>
	void OnMagnet ()
	{
		int temp = DataManager.GetMagnetTime()- Constant.DEFAULT_POWER_TIME;

		int timePosition = (temp / timeToUpdate);
		if (isUpgrationPosibal (coinsToDiduct[timePosition])) {
			magnet[timePosition].SetActive(true);
			if(timePosition >= 3){
				DataManager.UpdateMagnetTime(temp +  timeToUpdate + Constant.DEFAULT_POWER_TIME);
				SetMaxLimitOfMagnet();
			}else{
				DataManager.UpdateMagnetTime(temp +  timeToUpdate + Constant.DEFAULT_POWER_TIME);
				txtMagnetCoins.text = ""+getPowerUpgradeValue(POWERUPS.MAGNET);
			}
		} 
		UpgradePanelHandler.instance.DisplayCoins ();
	}

	bool isUpgrationPosibal (int requiredCoin)
	{
		if(popup.activeSelf)		//to avoid multiple clicks.
			return false;

		// This local hides the cached field, so the charge uses the balance saved at the moment of
		// the click.
		int totalCoins = DataManager.getTotalCoins ();
		// The balance is lowered and saved only when it covers the price; on a shortfall nothing
		// is deducted.
		if (totalCoins >= requiredCoin) {
			totalCoins -= requiredCoin;
			coins.text = ""+totalCoins;
			DataManager.updateTotalCoins(totalCoins);
			return true;
		}

		// With 1000 needed and 300 held the popup asks for 700 more; the mask fade needs
		// ThemeSelection.instance, which that object's OnEnable sets.
		showPopup (requiredCoin - totalCoins);
		ThemeSelection.instance.StartIncreaseOpacity ();
		return false;
	}


	void showPopup (int requiredCoin)
	{
		popup.SetActive (true);
		popupMsg.text =  "You Need \nMore "+requiredCoin +" Coins\n To Upgrade This Item";
	}

	private void OnHidePopup()
	{
		// Invoke finds hideAfterAnimation by name, so renaming it stops the hide; until the popup
		// is deactivated, popup.activeSelf stays true and purchases are refused.
		popup.transform.GetComponent<Animator> ().SetTrigger ("Reverse");
		Invoke ("hideAfterAnimation", 1.1f);
	}

	private void hideAfterAnimation()
	{
		popup.SetActive (false);
	}


	/// <summary>
	/// The max marker must be active before CheckForMasterOfPowerUps runs, because that check reads
	/// the markers; the same order holds in the other three setMaxLimit methods.
	/// </summary>
	void setMaxLimitOfUnbreak ()
	{
		unbreakMax.SetActive (true);
		txtUnbreakCoins.gameObject.SetActive (false);
		unbreakCoin.SetActive (false);
		AchievementUtility.CheckForAchievementCompletion (25);
		CheckForMasterOfPowerUps ();

	}

	void setMaxLimitOfShrink ()
	{
		shrinkMax.SetActive (true);
		txtShrinkCoins.gameObject.SetActive (false);
		shrinkCoin.SetActive (false);
		AchievementUtility.CheckForAchievementCompletion (26);
		CheckForMasterOfPowerUps ();

	}
	
	void setMaxLimitOfSlow ()
	{
		slowMax.SetActive (true);
		txtSlowCoins.gameObject.SetActive (false);
		SlowCoin.SetActive (false);
		AchievementUtility.CheckForAchievementCompletion (27);
		CheckForMasterOfPowerUps ();

	}

	void SetMaxLimitOfMagnet ()
	{
		magnetMax.SetActive (true);
		txtMagnetCoins.gameObject.SetActive (false);
		magnetCoin.SetActive (false);
		AchievementUtility.CheckForAchievementCompletion (28);
		CheckForMasterOfPowerUps ();
		
	}

	void CheckForMasterOfPowerUps()
	{
		if (unbreakMax.activeSelf && shrinkMax.activeSelf && slowMax.activeSelf && magnetMax.activeSelf) // check for the all powers are purchased or not. 
		{
			MasterPowerUpAchievement ();
		}
	}

	void MasterPowerUpAchievement()
	{
		AchievementUtility.CheckForAchievementCompletion (29);
	}
}
