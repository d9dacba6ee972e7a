// Stand-in for the Unity engine: the frame loop, messages, coroutines, invokes, scenes, and the host's
// side of it (scene builders, prefabs, input, frames). Unity itself is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1 / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static string pendingLoad;
		static double fixedTime;
		internal static double realTime;

		// Host side: what the host holds down this frame, and what the GUI drew in the last one.
		public static readonly HashSet<string> keys = new HashSet<string>();
		internal static readonly HashSet<string> lastKeys = new HashSet<string>();
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static bool lastMouseHeld;
		public static GameObject mouseTarget;
		public static readonly List<Drawn> drawn = new List<Drawn>();

		public struct Drawn
		{
			public string text;
			public Rect rect;
			public float alpha;
		}
		public static bool quit;

		public static void AddScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		// A prefab is kept out of the scene and gets no messages.
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			return go;
		}

		// Host side: starts afresh, as a new run of the program would.
		public static void Reset()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			routines.Clear();
			overlaps.Clear();
			ignored.Clear();
			keys.Clear();
			lastKeys.Clear();
			drawn.Clear();
			mouseHeld = lastMouseHeld = quit = false;
			mouseTarget = null;
			PlayerPrefs.DeleteAll();
			Time.Reset();
			fixedTime = realTime = 0;
			pendingLoad = null;
		}

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>().Where(b => !b.destroyed)).ToList();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++) Frame();
		}

		public static void Frame()
		{
			// Every frame adds exactly 1/60 s times timeScale to game time, unlike Unity, which
			// measures the real time since the last frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			realTime += FrameTime;
			// Awake runs here, on the next frame, for components added since the last one. Unity
			// calls it at once when a component is added or an active object is instantiated.
			Awaken();
			foreach (GameObject g in Active())
				foreach (Component c in g.components.ToList())
					if (!c.started && c.awoken && c.enabled && !c.destroyed && g.activeInHierarchy) {
						c.started = true;
						if (c is MonoBehaviour) Call(c, "Start", null);
						else if (c is Animation) ((Animation)c).AutoPlay();
					}
			float frameDelta = Time.deltaTime;
			fixedTime += frameDelta;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime) {
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Everyone("FixedUpdate");
				CheckTriggers();
			}
			Time.deltaTime = frameDelta;
			MouseMessages();
			// Only FixedUpdate and Update are sent; no LateUpdate follows, unlike Unity.
			Everyone("Update");
			foreach (Routine r in routines.ToList())
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (Time.time >= r.resumeAt && r.resumeFrame < Time.frameCount) Step(r);
			foreach (Invocation i in invokes.ToList())
				if (i.owner.destroyed) invokes.Remove(i);
				else if (Time.time >= i.at) {
					if (i.repeat > 0) i.at += i.repeat;
					else invokes.Remove(i);
					Call(i.owner, i.method, null);
				}
			foreach (GameObject g in Active())
				foreach (Animation a in g.components.OfType<Animation>().ToList()) a.Advance(Time.deltaTime);
			drawn.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled) {
					GUI.color = new Color(1, 1, 1, 1);
					Call(b, "OnGUI", null);
				}
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			lastMouseHeld = mouseHeld;
			Time.frameCount++;
			EndFrame();
		}

		static void Awaken()
		{
			foreach (GameObject g in Active())
				foreach (Component c in g.components.ToList())
					if (!c.awoken) {
						c.awoken = true;
						if (c is MonoBehaviour) Call(c, "Awake", null);
					}
		}

		static void EndFrame()
		{
			DestroyPending();
			string level = pendingLoad;
			pendingLoad = null;
			if (level == null) return;
			if (!scenes.ContainsKey(level)) {
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in objects.ToList())
				if (g.transform.parent == null && !g.kept) Object.Destroy(g);
			DestroyPending();
			overlaps.Clear();
			Application.loadedLevelName = level;
			scenes[level]();
			Awaken();
			foreach (GameObject g in Active()) Send(g, "OnLevelWasLoaded", sceneOrder.IndexOf(level), false);
			DestroyPending();
		}

		static void DestroyPending()
		{
			foreach (Object o in destroyQueue.ToList()) {
				if (o is Component) {
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				} else if (o is GameObject) {
					GameObject g = (GameObject)o;
					if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
					foreach (GameObject d in g.SelfAndDescendants().ToList()) {
						d.destroyed = true;
						foreach (Component c in d.components) c.destroyed = true;
						objects.Remove(d);
					}
				}
			}
			destroyQueue.Clear();
		}

		internal static void LoadLevel(string name) { pendingLoad = name; }

		static void Everyone(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, message, null);
		}

		static void MouseMessages()
		{
			GameObject target = mouseTarget;
			// The object under the pointer is whatever the host set in mouseTarget, not one found
			// by a raycast as in Unity. No OnMouseEnter, OnMouseOver, OnMouseExit or
			// OnMouseUpAsButton is sent.
			if (target == null || !target.activeInHierarchy || target.collider == null || !target.collider.enabled) return;
			if (Input.GetMouseButtonDown(0)) Send(target, "OnMouseDown", null, false);
			if (mouseHeld) Send(target, "OnMouseDrag", null, false);
			if (Input.GetMouseButtonUp(0)) Send(target, "OnMouseUp", null, false);
		}

		// Calls the named method, of any visibility, on every script of the object; a method with no
		// parameters is called without the value, and one returning IEnumerator starts as a coroutine.
		internal static bool Send(GameObject target, string name, object value, bool requireReceiver)
		{
			bool received = false;
			if (target.activeInHierarchy)
				foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
					received |= Call(b, name, value);
			if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return received;
		}

		static bool Call(Component target, string name, object value)
		{
			MethodInfo[] found;
			if (!methods.TryGetValue((target.GetType(), name), out found)) {
				found = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).ToArray();
				methods[(target.GetType(), name)] = found;
			}
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == 0 || value != null);
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = parameters.Length == 0 ? null : new[] { parameters[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, parameters[0].ParameterType) };
			try {
				object result = method.Invoke(target, args);
				if (result is IEnumerator) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int resumeFrame;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
			public Invocation(MonoBehaviour owner, string method, float at, float repeat) { this.owner = owner; this.method = method; this.at = at; this.repeat = repeat; }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				more = false;
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
			r.resumeFrame = Time.frameCount;
		}

		// After each fixed step: a trigger and another collider that begin to overlap tell both objects.
		static void CheckTriggers()
		{
			// No Rigidbody is needed here and only OnTriggerEnter is sent. Unity needs a Rigidbody
			// on one of the two colliders and also sends OnTriggerStay and OnTriggerExit.
			List<Collider> colliders = Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders.Where(c => c.isTrigger))
				foreach (Collider b in colliders)
					if (a.gameObject != b.gameObject && !(b.isTrigger && now.Contains((b, a))) && !ignored.Contains((a, b)) && !ignored.Contains((b, a)) && a.Overlaps(b))
						now.Add((a, b));
			foreach ((Collider a, Collider b) in now.ToList())
				if (!overlaps.Contains((a, b)) && !overlaps.Contains((b, a))) {
					Send(a.gameObject, "OnTriggerEnter", b, false);
					Send(b.gameObject, "OnTriggerEnter", a, false);
				}
			overlaps.Clear();
			overlaps.UnionWith(now);
		}

		// A deep copy of the object and its children; references into the copied tree point at the copies.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			copy.name = original.name + "(Clone)";
			copy.SetActive(true);
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.lossyScale;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) {
					for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
					((Component)pair.Value).AfterClone();
				}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotationField = original.transform.localRotationField;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in original.transform.children) {
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parentField = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array == null) return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
			return array;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		internal static int frameCount;
		static float fixedStep = 0.02f;

		// As in Unity, the fixed time step is never below 0.0001 s.
		public static float fixedDeltaTime
		{
			get { return fixedStep; }
			set { fixedStep = Math.Max(value, 0.0001f); }
		}

		internal static void Reset()
		{
			time = deltaTime = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		/// <summary>
		/// Setting targetFrameRate does nothing in this stub, since every frame lasts FrameTime.
		/// </summary>
		public static int targetFrameRate;
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// Only sets the flag the host's input loop checks, unlike Unity, which closes the player.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// Prints the URL instead of opening it in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		// Host side: the saved values, kept in memory.
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static float GetFloat(string key, float defaultValue) { return values.ContainsKey(key) && values[key] is float ? (float)values[key] : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue) { return values.ContainsKey(key) && values[key] is int ? (int)values[key] : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		// One AudioClip per file in Resources/<path>/ beside the program, named after the file, in name order.
		public static Object[] LoadAll(string path, Type type)
		{
			string folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
			// Loads only AudioClips, read from files beside the program; any other type gives an
			// empty array. Unity loads assets of any type from the Resources folders built into
			// the game.
			if (type != typeof(AudioClip) || !System.IO.Directory.Exists(folder)) return new Object[0];
			return System.IO.Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => (Object)new AudioClip(f)).ToArray();
		}
	}

	/// <summary>
	/// Only five keys exist here; Unity's KeyCode has a member for every key and button.
	/// </summary>
	public enum KeyCode { Space, LeftShift, LeftAlt, R, F }

	public static class Input
	{
		static string Name(KeyCode key) { return key == KeyCode.LeftShift ? "left shift" : key == KeyCode.LeftAlt ? "left alt" : key.ToString().ToLower(); }
		public static bool GetKey(string name) { return Engine.keys.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !Engine.lastKeys.Contains(Name(key)); }
		// The game's input settings map Pause to the Escape key.
		public static bool GetButtonDown(string name) { return name == "Pause" && GetKey("escape") && !Engine.lastKeys.Contains("escape"); }
		/// <summary>
		/// Any button but 0 gives false here, unlike Unity, where 1 and 2 are the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseHeld && !Engine.lastMouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Engine.mouseHeld && Engine.lastMouseHeld; }
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable fields here; in Unity they are read-only properties giving the
		/// current window size.
		/// </summary>
		public static int width = 1024, height = 768;
	}
}
