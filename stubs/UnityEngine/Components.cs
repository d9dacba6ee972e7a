// Stand-in for the Unity engine: renderers, materials, meshes, particles, audio, animation, cameras and GUI.
// Nothing is drawn or heard; each holds what the scripts set, and the GUI records what was drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }

		internal Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : new Color(0, 0, 0, 0); }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : new Vector2(0, 0); }
		public void SetTextureOffset(string property, Vector2 value) { offsets[property] = value; }
	}

	public class Renderer : Component
	{
		Material materialField = new Material();
		// Setting stores a copy, so the renderer's tint is its own.
		public Material material { get { return materialField; } set { materialField = value == null ? null : new Material(value); } }
		internal override void AfterClone() { material = materialField; }
	}

	public class TrailRenderer : Renderer
	{
		public float time;
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		internal override void AfterClone() { if (mesh != null) mesh = new Mesh { name = mesh.name, vertices = mesh.vertices }; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public Color startColor;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object
	{
		internal readonly float length;

		// A WAV file: its length is the data after the 44-byte header over the byte rate.
		internal AudioClip(string file)
		{
			name = Path.GetFileNameWithoutExtension(file);
			byte[] data = File.ReadAllBytes(file);
			int byteRate = data.Length >= 44 ? BitConverter.ToInt32(data, 28) : 0;
			length = byteRate > 0 ? (data.Length - 44) / (float)byteRate : 0;
		}
	}

	public class AudioSource : Behaviour
	{
		float volumeField = 1;
		double startsAt = double.MinValue;
		public AudioClip clip;
		public float volume { get { return volumeField; } set { volumeField = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return clip != null && Engine.realTime < startsAt + clip.length; } }
		public void Play() { PlayDelayed(0); }
		public void PlayDelayed(float delay) { startsAt = Engine.realTime + delay; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AnimationState
	{
		public float time;
		internal float length;
		internal bool playing;
		internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
	}

	// Named clips with a length and events; a playing clip advances in scaled time, sends each event it
	// passes to its object, and stops at its end. Nothing is moved by a clip.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string clip;
		public bool playAutomatically;
		public AnimationState this[string name] { get { return states[name]; } }

		// Host side: a clip of that length, with an event at each (time, method) pair given.
		public void AddClip(string name, float length, params KeyValuePair<float, string>[] events)
		{
			AnimationState state = new AnimationState { length = length };
			state.events.AddRange(events);
			states[name] = state;
		}

		public bool IsPlaying(string name) { return states[name].playing; }
		public void Play() { Play(clip); }

		public void Play(string name)
		{
			foreach (KeyValuePair<string, AnimationState> other in states)
				if (other.Key != name && other.Value.playing) {
					other.Value.playing = false;
					other.Value.time = 0;
				}
			states[name].playing = true;
		}

		public void Stop()
		{
			foreach (AnimationState state in states.Values) {
				state.playing = false;
				state.time = 0;
			}
		}

		public void Sample() { }
		internal void AutoPlay() { if (playAutomatically && clip != null) Play(); }

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in states.Values.Where(s => s.playing).ToList()) {
				float before = state.time;
				state.time += deltaTime;
				foreach (KeyValuePair<float, string> e in state.events)
					if (before < e.Key && e.Key <= state.time) gameObject.SendMessage(e.Value);
				if (state.time >= state.length) {
					state.playing = false;
					state.time = 0;
				}
			}
		}

		internal override void AfterClone()
		{
			states = states.ToDictionary(s => s.Key, s => {
				AnimationState copy = new AnimationState { time = s.Value.time, length = s.Value.length, playing = s.Value.playing };
				copy.events.AddRange(s.Value.events);
				return copy;
			});
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null); } }
		public float aspect { get { return Screen.width / (float)Screen.height; } }

		// Orthographic: the screen spans twice orthographicSize in height, about the camera's position.
		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 local = new Vector3((point.x / Screen.width * 2 - 1) * orthographicSize * aspect, (point.y / Screen.height * 2 - 1) * orthographicSize, point.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		readonly int width;
		public Texture2D(int width, int height) { this.width = width; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public void Apply() { }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public enum ScaleMode { ScaleToFit }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	// The host calls OnGUI once a frame, so each call is that frame's repaint.
	public sealed class Event
	{
		public static readonly Event current = new Event();
		public EventType type { get { return EventType.Repaint; } }
	}

	public enum EventType { Repaint }

	// Records what is drawn each frame (text or texture name, rect, alpha) for the host to print; a
	// button is pressed when mouse button 0 is released inside it (GUI y counts from the top).
	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;
		static void Record(string what, Rect rect) { Engine.drawn.Add(new Engine.Drawn { text = what, rect = rect, alpha = color.a }); }
		static string Name(Texture t) { return t == null ? "[none]" : "[" + (string.IsNullOrEmpty(t.name) ? t.GetType().Name : t.name) + "]"; }
		public static void DrawTexture(Rect position, Texture image) { Record(Name(image), position); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Record(Name(image), position); }
		public static void Label(Rect position, string text, GUIStyle style) { Record(text, position); }
		public static void Label(Rect position, Texture image) { Record(Name(image), position); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record(text, position);
			return Input.GetMouseButtonUp(0) && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}
}
