// Stand-in for the Unity engine's device side (not the engine): touch input, camera, screen,
// application, vibration, PlayerPrefs kept in a file, Resources and the social platform. Device
// and service calls print one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Input
	{
		static bool down, up;
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }

		/// <summary>A finger goes down at a screen point, drags, comes up; the flags last one frame.</summary>
		public static void Press(Vector3 screenPoint) { mousePosition = screenPoint; down = true; }
		public static void Drag(Vector3 screenPoint) { mousePosition = screenPoint; }
		public static void Release() { up = true; }
		internal static void EndFrame() { down = up = false; }
	}

	/// <summary>An orthographic camera: orthographicSize is half the screen's height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, 0);
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920, sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int loadedLevel { get { return EnginePlayer.loadedLevel; } }

		// Both take effect at the end of the frame.
		public static void LoadLevel(int index) { EnginePlayer.LoadLevel(index); }
		public static void LoadLevelAsync(int index) { EnginePlayer.LoadLevel(index); }
		public static void OpenURL(string url) { Console.WriteLine("[url] open " + url); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[device] vibrate"); }
	}

	/// <summary>Kept in a file, so saved values outlast a restart as on a phone.</summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ball-arcade", "playerprefs.txt");
		static Dictionary<string, int> values;
		static string loadedFrom;

		static Dictionary<string, int> Values()
		{
			if (values == null || loadedFrom != path) {
				loadedFrom = path;
				values = File.Exists(path)
					? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(f => f[0], f => int.Parse(f[1]))
					: new Dictionary<string, int>();
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out int v) ? v : defaultValue; }

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Resources
	{
		/// <summary>A blank placeholder sprite named by its path; no art ships.</summary>
		public static T Load<T>(string path) where T : Object { return new Sprite(path) as T; }
	}

	/// <summary>Signs in a local player; reports are printed and answered as sent.</summary>
	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalPlayer();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("[social] score " + score + " reported to leaderboard " + board);
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("[social] achievement " + achievementID + " reported at " + progress + "%");
			callback(true);
		}

		class LocalPlayer : ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				Console.WriteLine("[social] local player signed in");
				callback(true);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}
