/*
 * Provides the setup and helpers every test class inherits: each test resets the engine and loads
 * the title screen, then builds its own level and drives input and engine time through these
 * static helpers.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh: the title screen, then a level built from a map of its own.
public abstract class Game
{
	protected Game()
	{
		Engine.Reset();
		Program.Register(Program.OrientationMap);
		Application.LoadLevel("_TitleScreen");
		Engine.Frame();
	}

	protected static void Level(string map, string name = "Orientation")
	{
		Program.Register(map);
		Application.LoadLevel(name);
		// A tenth of a second of frames lets the new level finish starting before the test acts.
		Engine.Run(0.1f);
	}

	protected static void Do(string command) { Program.Command(command); }

	// Holds the keys for one frame, with no time after it.
	protected static void Press(params string[] keys)
	{
		Engine.keys.UnionWith(keys);
		Engine.Frame();
		Engine.keys.Clear();
	}
	protected static void Wait(float seconds) { Engine.Run(seconds); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }
	protected static Vector3 At(string name) { return Find(name).transform.position; }
	protected static object Field(object target, string name) { return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target); }
	/// <summary>
	/// A prefix match, so "moves: 1" also matches any text that begins with it.
	/// </summary>
	protected static bool Drew(string text) { return Engine.drawn.Exists(d => d.text.StartsWith(text)); }
	/// <summary>
	/// Gives -1 when no stars were ever saved for that level.
	/// </summary>
	protected static int Stars(string level) { return PlayerPrefs.GetInt(level + "Stars", -1); }

	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Assert.True((expected - actual).magnitude < within, "expected " + expected + " but was " + actual);
	}
}
