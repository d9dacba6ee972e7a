// The host's part of the example: registers the scenes, loads the title screen, then reads commands from
// standard input, runs the frames, and prints what the GUI drew.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	// Every legend character but P and Q, each reachable by the box.
	public const string OrientationMap =
		"#..,,~S.1\n" +
		"B.III..>.\n" +
		"....H...^\n" +
		".N.......\n" +
		"1.C==X.[D\n" +
		".......] \n";
	/// <summary>
	/// A single row: the box on grass at x 0, plain grass at x 1 and the goal at x 2.
	/// </summary>
	public const string VictoryLapMap = "B.X";

	public static void Main(string[] args)
	{
		// A map file named as the first argument replaces only the Orientation map; VictoryLap
		// always uses its fixed row.
		Register(args.Length > 0 ? File.ReadAllText(args[0]) : OrientationMap);
		// LoadLevel only queues the load. The frame below builds the title scene at its end, after
		// OnGUI has already run, so the first print names the scene but lists no GUI yet.
		Application.LoadLevel("_TitleScreen");
		Engine.Frame();
		PrintGui();
		string line;
		// Stops at the end of input, or once Application.Quit has set Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Command(line);
			PrintGui();
		}
	}

	public static void Register(string orientationMap)
	{
		Engine.AddScene("_TitleScreen", Scenes.Title);
		Engine.AddScene("Orientation", () => Scenes.Level("Orientation", orientationMap, "VictoryLap", false));
		Engine.AddScene("VictoryLap", () => Scenes.Level("VictoryLap", VictoryLapMap, "_TitleScreen", true));
	}

	/// <summary>
	/// Uses the invariant culture, so the decimal point is always '.'. Text that is not a number
	/// throws, and nothing here catches it.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>
	/// x and y are fractions of the screen, with y counted from the bottom: 0.5, 0.95 gives (512,
	/// 729.6) on the 1024 by 768 screen.
	/// </summary>
	static void Mouse(float x, float y) { Engine.mousePosition = new Vector3(x * Screen.width, y * Screen.height, 0); }

	// Presses button 0 for a frame, then holds it for the frames given, and releases it.
	static void Press(int heldFrames, Action whileHeld = null)
	{
		Engine.mouseHeld = true;
		Engine.Frame();
		// Runs after the press frame, so any pointer moves it makes happen while the button is
		// down.
		if (whileHeld != null) whileHeld();
		for (int i = 0; i < heldFrames; i++) Engine.Frame();
		Engine.mouseHeld = false;
		Engine.Frame();
		// Cleared after the release, so later frames send this object no mouse messages.
		Engine.mouseTarget = null;
	}

	/// <summary>
	/// Turns the seconds at words[index] into frames at 60 a second, at least one: 0.5 gives 30. A
	/// missing word gives 1.
	/// </summary>
	static int Frames(string[] words, int index) { return words.Length > index ? Math.Max(1, (int)Math.Round(Number(words[index]) / Engine.FrameTime)) : 1; }

	// Each command that gives input lets the game run on for a second, so its effect shows.
	public static void Command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Everything after the command word, with inner spaces kept, so object and key names may
		// contain spaces.
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0]) {
		case "key":
			float seconds;
			string[] parts = rest.Split(' ');
			// A trailing number is a duration only when there are at least two words. 'key left
			// shift+space 0.5' holds both keys for 30 frames, while 'key 5' presses a key named 5
			// for one frame.
			bool timed = parts.Length > 1 && float.TryParse(parts.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
			string[] keys = (timed ? rest.Substring(0, rest.LastIndexOf(' ')) : rest).Split('+');
			Engine.keys.UnionWith(keys);
			int held = timed ? Frames(parts, parts.Length - 1) : 1;
			for (int i = 0; i < held; i++) Engine.Frame();
			// Keys stay held across all the frames, so GetKeyDown is true on the first frame only,
			// once lastKeys holds them.
			Engine.keys.ExceptWith(keys);
			break;
		case "click":
		case "drag":
			// For drag, the last word is the x fraction to move to and the name is everything
			// before it.
			string name = words[0] == "drag" ? rest.Substring(0, rest.LastIndexOf(' ')) : rest;
			Engine.mouseTarget = GameObject.Find(name);
			if (Engine.mouseTarget == null) {
				Console.WriteLine("No active object named " + name);
				return;
			}
			Mouse(0.5f, 0.95f);
			// A drag moves the pointer after the press frame and holds one more frame there; a
			// click releases at once.
			Press(words[0] == "drag" ? 1 : 0, () => { if (words[0] == "drag") Mouse(Number(words.Last()), 0.95f); });
			break;
		case "button":
			// Matches by prefix against what the last frame drew; the first item drawn wins.
			Engine.Drawn[] found = Engine.drawn.Where(d => d.text.StartsWith(rest)).ToArray();
			if (found.Length == 0) {
				Console.WriteLine("No button " + rest);
				return;
			}
			Rect rect = found[0].rect;
			// GUI rects count y from the top and the mouse counts from the bottom: a rect at y 10
			// with height 20 gives mouse y 768 - 10 - 10 = 748.
			Engine.mousePosition = new Vector3(rect.x + rect.width / 2, Screen.height - rect.y - rect.height / 2, 0);
			Press(0);
			break;
		case "swipe":
			Mouse(0.5f, 0.5f);
			// The finger moves over six frames, as a real swipe takes time.
			Vector3 step = new Vector3(Number(words[1]), Number(words[2]), 0) * (Screen.height / 6f);
			// The optional seconds hold the finger still after the move; the hold is one frame if
			// they are left out.
			Press(Frames(words, 3), () => {
				for (int i = 0; i < 6; i++) {
					Engine.mousePosition += step;
					Engine.Frame();
				}
			});
			break;
		case "tap":
			Mouse(0.5f, 0.5f);
			Press(0);
			break;
		case "wait":
			// Returns here, so wait skips the extra second below.
			Engine.Run(Number(rest));
			return;
		case "load":
			Application.LoadLevel(rest);
			break;
		case "show":
			Show(rest);
			return;
		case "prefs":
			foreach (var pair in PlayerPrefs.values) Console.WriteLine(pair.Key + " = " + pair.Value);
			return;
		default:
			Console.WriteLine("Commands: key NAMES [SECONDS], click NAME, button TEXT, drag NAME X, swipe DX DY [SECONDS], tap, wait SECONDS, load SCENE, show NAME, prefs");
			return;
		}
		Engine.Run(1);
	}

	static void PrintGui()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (Engine.Drawn d in Engine.drawn)
			Console.WriteLine("gui: " + new string(d.text.Where(c => !char.IsControl(c)).ToArray()).Trim() + (d.alpha < 1 ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:0.##})", d.alpha) : ""));
	}

	static string Describe(object value)
	{
		if (value == null) return "null";
		if (value is Array) return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Describe)) + "]";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	// The object's position, active state and every field of its components.
	static void Show(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) {
			Console.WriteLine("No active object named " + name);
			return;
		}
		Console.WriteLine(name + " at " + target.transform.position + (target.activeSelf ? ", active" : ", inactive"));
		foreach (Component c in target.GetComponents(typeof(Component))) {
			// Leaves out auto-property backing fields, non-serialized fields and fields of
			// Component itself. Properties follow, but only those declared on the component's own
			// type that take no index.
			var members = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => !f.Name.Contains("k__BackingField") && !f.IsDefined(typeof(NonSerializedAttribute)) && f.DeclaringType != typeof(Component))
				.Select(f => f.Name + "=" + Describe(f.GetValue(c)))
				.Concat(c.GetType().GetProperties().Where(p => p.DeclaringType == c.GetType() && p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Describe(p.GetValue(c))));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", members));
		}
	}
}
