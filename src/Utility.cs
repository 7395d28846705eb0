/*
 * Provides screen helpers for adapting objects to the device's shape. The ratio is always the long
 * side over the short side, rounded to two places. IsSameAsDesignAspectRatio tests it against the
 * design ratio with a 0.1 margin, and CalculateAspectRatioIndex returns the position of the
 * nearest of five listed ratios. Awake keeps the screen from dimming while the app runs.
 */
using UnityEngine;

public class Utility : MonoBehaviour
{
	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public static int CalculateAspectRatioIndex()
	{
		double aspectRatio = 0;
	
		if (IsLandscape()) {
			aspectRatio = System.Math.Round(((Screen.width * 1.0f) / (Screen.height)), 2);
		} else {
			aspectRatio = System.Math.Round(((Screen.height * 1.0f) / (Screen.width)), 2);
		}
		
		// The entries round to 1.5, 1.78, 1.71, 1.6 and 1.33; callers act on the returned
		// position, so reordering this list changes which adjustment they apply.
		double[] recognitionList = { System.Math.Round(3.0 / 2, 2), System.Math.Round(16.0f / 9, 2), System.Math.Round(1.7066667f, 2), System.Math.Round(8.0f / 5, 2), System.Math.Round(4.0f / 3, 2) }; 
		
		double nearestAspectRatio = recognitionList[0];
		
		double minDistance = Mathf.Abs((float)aspectRatio - (float)nearestAspectRatio);
		int minDistanceIndex = 0;
		
		for (int i = 1; i < recognitionList.Length; i++) {
			
			double tempDistance = Mathf.Abs((float)recognitionList[i] - (float)aspectRatio);
			
			// Strict less-than keeps the earlier entry on a tie. For example, 960x640 rounds to
			// 1.5, distance 0 from the first entry, so no later entry replaces it and the result
			// is 0.
			if (tempDistance < minDistance) {
				minDistance = tempDistance;
				nearestAspectRatio = recognitionList[i];
				minDistanceIndex = i;
			}
		}
	    
		return minDistanceIndex;
	}

	public static bool IsSameAsDesignAspectRatio()
	{
		double aspectRatio = 0;
		double margin = 0.1;
		
		if (IsLandscape()) {
			aspectRatio = System.Math.Round(((Screen.width * 1.0f) / (Screen.height)), 2);
		} else {
			aspectRatio = System.Math.Round(((Screen.height * 1.0f) / (Screen.width)), 2);
		}
		
		double designAspectRatio = 1.85546875;
		double deviceAspectDistance = System.Math.Abs(aspectRatio - designAspectRatio);
		
		// For example, 1920x1080 rounds to 1.78, about 0.075 from the design value, so it counts
		// as the design ratio and no adjustment runs.
		if (deviceAspectDistance > margin) {
			return false;
		} else {
			return true;
		}
	}
	
	public static bool IsLandscape()
	{
		// A square screen counts as portrait.
		if (Screen.width > Screen.height) {
			return true;
		}
		
		return false;
	}
	
	public static bool IsLandscapeByOrientation()
	{
		if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
			return true;
		} else {
			return false;
		}
	}
}
