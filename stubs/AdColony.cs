// Stand-in for the AdColony video ad SDK (not the SDK): a shown video is reported as finished.
using System;

public static class AdColony
{
	public static Action<bool> OnVideoFinished;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) { Console.WriteLine("[ads] AdColony set up for " + appId); }

	public static void ShowVideoAd(string zoneId)
	{
		Console.WriteLine("[ads] AdColony video shown in zone " + zoneId);
		if (OnVideoFinished != null) {
			OnVideoFinished(true);
		}
	}
}
