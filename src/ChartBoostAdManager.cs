/*
 * Caches and shows Chartboost interstitials, always at the single location "Default".
 */
using UnityEngine;

public class ChartBoostAdManager : MonoBehaviour
{
	const string LOCATION = "Default";

	public void CacheChartBoostInterstitials ()
	{
		Chartboost.cacheInterstitial(LOCATION);
	}

	public void ShowChartBoostInterstitials ()
	{
		Chartboost.showInterstitial(LOCATION);
	}
}
