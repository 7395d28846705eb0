// Stand-in for the RevMob ad SDK (not the SDK): no ad network is reached; each call prints a line.
using System;
using System.Collections.Generic;

public interface IRevMobListener { }

public class RevMob
{
	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
	{
		Console.WriteLine("[ads] RevMob session started for " + gameObjectName);
		return new RevMob();
	}

	public RevMobBanner CreateBanner()
	{
		Console.WriteLine("[ads] RevMob banner loaded");
		return new RevMobBanner();
	}

	public RevMobFullscreen CreateFullscreen()
	{
		Console.WriteLine("[ads] RevMob interstitial loaded");
		return new RevMobFullscreen();
	}
}

public class RevMobBanner
{
	public void Show() { Console.WriteLine("[ads] RevMob banner shown"); }
	public void Hide() { Console.WriteLine("[ads] RevMob banner hidden"); }
}

public class RevMobFullscreen
{
	public void Show() { Console.WriteLine("[ads] RevMob interstitial shown"); }
}
