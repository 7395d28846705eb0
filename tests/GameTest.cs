using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example afresh for each test, on empty prefs, and drives it by its typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());

	protected GameTest()
	{
		Console.SetOut(output);
		Directory.CreateDirectory(prefs);
		PlayerPrefs.path = Path.Combine(prefs, "playerprefs.txt");
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Prime31.IAP.testAnswersPaid = false;
		UnityEngine.Random.InitState(7);
		Restart();
	}

	/// <summary>Quits and starts the game again, as on a phone: statics reset, saved prefs read back from their file.</summary>
	protected string Restart()
	{
		return Capture(() => {
			EnginePlayer.Reset();
			foreach (FieldInfo f in typeof(GameManagerScript).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))) {
				if (!f.IsLiteral && !f.IsInitOnly && f.FieldType.IsValueType) {
					f.SetValue(null, Activator.CreateInstance(f.FieldType));
				}
			}
			if (File.Exists(PlayerPrefs.path)) {
				string copy = PlayerPrefs.path + ".restarted";
				File.Copy(PlayerPrefs.path, copy);
				PlayerPrefs.path = copy;
			}
			Program.Start();
		});
	}

	/// <summary>Runs the commands and gives what they printed.</summary>
	protected string Run(params string[] commands)
	{
		return Capture(() => {
			foreach (string command in commands) {
				Program.Command(command);
			}
		});
	}

	protected string Capture(Action play)
	{
		int start = output.GetStringBuilder().Length;
		play();
		string printed = output.ToString().Substring(start);
		Assert.DoesNotContain("Exception", printed);
		return printed;
	}

	protected string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }
	protected static GameManagerScript Game { get { return GameManagerScript.instance; } }
	protected static Transform Ball { get { return Game.player; } }

	protected void StartRun()
	{
		Run("tap PlayButton", "wait 0.1", "tap TapToStartButton");
	}

	/// <summary>A finger below the ball keeps it in the gap of the next hurdle, frame by frame.</summary>
	protected string Steer(float seconds)
	{
		string printed = Run("touch " + Ball.position.x + " -12");
		for (int i = (int)(seconds * 60); i > 0 && Ball.gameObject.activeSelf; i--) {
			Hurdle_Script next = Game.allHurdles.Where(h => h && h.transform.position.y > Ball.position.y - 2.5f).OrderBy(h => h.transform.position.y).FirstOrDefault();
			printed += Run("move " + (next ? next.coinPosition.position.x : Ball.position.x) + " -12");
		}
		return printed;
	}

	/// <summary>Puts a copy of a prefab on the ball, as if it scrolled into it.</summary>
	protected static GameObject Drop(UnityEngine.Object prefab)
	{
		UnityEngine.Object copy = UnityEngine.Object.Instantiate(prefab, Ball.position, Quaternion.identity);
		return copy as GameObject ?? ((Component)copy).gameObject;
	}

	protected static int Count(string text, string part) { return text.Split(part).Length - 1; }

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(prefs, true);
	}
}
