// Stand-in for the Google Analytics v3 plug-in (not the plug-in): a session start prints a line.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession() { Console.WriteLine("[analytics] session started on " + name); }
}
