// Stand-in for the Facebook SDK (not the SDK): a feed post prints a line.
using System;

namespace Facebook
{
	public static class FB
	{
		public static void Feed(string linkName, string linkDescription) { Console.WriteLine("[facebook] feed: " + linkName + " - " + linkDescription); }
	}
}
