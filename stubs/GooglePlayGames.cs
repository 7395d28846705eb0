// Stand-in for the Play Games plug-in (not the plug-in): sign-in and reports go through the
// engine stand-in's Social, which signs in a local player.
using System;

namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static void Activate() { Console.WriteLine("[social] Play Games platform active"); }
	}
}
