/*
 * Drives the game from standard input, one command a line, starting at the menu. Start gives the
 * engine Levels.Build and loads level 0. Each input command moves the time forward. A missing word
 * or an unparsable number throws a SystemException, which prints the help line in place of the
 * command.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the game as the engine's player would, from typed commands, one a line on
/// standard input, beginning at the menu.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Command(line);
			} catch (SystemException) {
				Command("help");
			}
		}
	}

	public static void Start()
	{
		// The builder must be set before the first load, or level 0 would have no way to build.
		EnginePlayer.levelBuilder = Levels.Build;
		Application.LoadLevel(0);
		// Loads take effect at the end of a frame, so two frames' time lets the menu appear and
		// start before the first command.
		EnginePlayer.Run(2 * EnginePlayer.FrameTime);
	}

	public static void Command(string line)
	{
		// Empty entries are dropped, so a blank or all-space line yields no first word and does
		// nothing.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault()) {
			case null:
				return;
			case "tap":
				EnginePlayer.Frame(() => Tap(w[1]));
				break;
			case "touch":
				// Coordinates are typed in world units and turned into screen pixels for the
				// input.
				Input.Press(ScreenPoint(w));
				EnginePlayer.Frame();
				break;
			case "move":
				Input.Drag(ScreenPoint(w));
				EnginePlayer.Frame();
				break;
			case "lift":
				Input.Release();
				EnginePlayer.Frame();
				break;
			case "wait":
				EnginePlayer.Run(Number(w[1]));
				break;
			case "show":
				Show(w.Length > 1 ? w[1] : null);
				break;
			case "network":
				// Any word other than "on" turns the network off.
				Application.internetReachability = w[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				break;
			case "screen":
				Screen.width = int.Parse(w[1]);
				Screen.height = int.Parse(w[2]);
				break;
			default:
				Console.WriteLine("commands: tap NAME, touch X Y, move X Y, lift, wait SECONDS, show [NAME], network on|off, screen W H");
				break;
		}
	}

	static void Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		// Only an object that has a tk2dButton is pressed. Anything else just prints a line.
		if (go && go.GetComponent<tk2dButton>()) {
			go.GetComponent<tk2dButton>().Press();
		} else {
			Console.WriteLine("no button " + name + " on screen");
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static Vector3 ScreenPoint(string[] w)
	{
		// With the camera at (0, 0, -10), size 14.25 and a 1080 by 1920 screen, one pixel is 28.5
		// / 1920 units, so world point (0, 0) becomes pixel (540, 960).
		return Camera.main.WorldToScreenPoint(new Vector3(Number(w[1]), Number(w[2])));
	}

	static void Show(string name)
	{
		if (name == null) {
			foreach (tk2dTextMesh mesh in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>()) {
				Console.WriteLine(mesh.name + ": " + mesh.text.Replace("\n", "\\n"));
			}
			return;
		}
		// The true argument lets hidden objects be shown too. Every object with the given name
		// prints one line.
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>(true).Where(g => g.name == name)) {
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
			// Alpha comes from the sprite when there is one, otherwise from the text mesh,
			// otherwise 1.
			float alpha = sprite ? sprite.color.a : mesh ? mesh.color.a : 1;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: active {1}, position {2}, scale {3}, sprite {4}, alpha {5:0.##}{6}",
				name, go.activeInHierarchy, go.transform.position, go.transform.localScale, sprite && sprite.sprite ? sprite.sprite.name : "none", alpha,
				mesh ? ", text " + mesh.text.Replace("\n", "\\n") : ""));
		}
	}
}
