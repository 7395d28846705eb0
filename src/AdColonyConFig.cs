using UnityEngine;

/// <summary>
/// Sets AdColony up and pays the reward for a video watched from the shop.
/// </summary>
public class AdColonyConFig : MonoBehaviour
{
	public static AdColonyConFig instance;
	const string APP_ID = "YOUR_ADCOLONY_APP_ID";
	const string ZONE_ID = "YOUR_ADCOLONY_ZONE_ID";
	const int VIDEO_REWARD = 500;

	void Awake ()
	{
		instance = this;
		AdColony.Configure("version:1.0,store:google", APP_ID, ZONE_ID);
		AdColony.OnVideoFinished = OnVideoFinished;
	}

	public void PlayAdColonyVideo ()
	{
		AdColony.ShowVideoAd(ZONE_ID);
	}

	/// <summary>
	/// Videos shown between runs pay nothing; one from the shop pays once, and then the shop has
	/// no promotion left.
	/// </summary>
	void OnVideoFinished (bool adWasShown)
	{
		if (!adWasShown || !UiManager.instance.IsVideoAdShownFromShop) {
			return;
		}
		UiManager.instance.IsVideoAdShownFromShop = false;
		DataManager.updateTotalCoins(DataManager.getTotalCoins() + VIDEO_REWARD);
		UiManager.instance.coinsDisplay.text = string.Empty + DataManager.getTotalCoins();
		if (UpgradePanelHandler.instance) {
			UpgradePanelHandler.instance.DisplayCoins();
		}
		IAPComboUI.isVideoShown = true;
	}
}
