// Stand-in for the Chartboost ad SDK (not the SDK): each call prints a line.
using System;

public static class Chartboost
{
	public static void cacheInterstitial(string location) { Console.WriteLine("[ads] Chartboost interstitial cached at " + location); }
	public static void showInterstitial(string location) { Console.WriteLine("[ads] Chartboost interstitial shown at " + location); }
}
