// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// GameObjects add themselves to Engine.objects when built and hand destruction, cloning,
	/// messages, coroutines and timed invokes to Engine. A GameObject keeps its Transform as its
	/// first component, and Transform works out world position, rotation and scale by walking up
	/// the parent chain. Destroyed objects compare equal to null, and component lookups by type
	/// skip destroyed components.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		public string name { get; set; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name ?? GetType().Name; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.kept = true;
		}

		/// <summary>
		/// Only GameObjects can be cloned here: a Component argument throws InvalidCastException,
		/// whereas Unity clones its whole GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool kept, inScene = true;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		/// <summary>
		/// Only the flag changes here; Unity's SetActive also calls OnEnable or OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public bool active { get { return activeSelf; } set { activeSelf = value; } }

		internal bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Host side: scripts are added by the scene builders.
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.SelfAndDescendants()) yield return g;
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return SelfAndDescendants().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
		}

		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }

		public void SendMessage(string methodName, object value = null) { Engine.Send(this, methodName, value, true); }

		public void BroadcastMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (GameObject g in SelfAndDescendants().ToList()) received |= Engine.Send(g, methodName, value, false);
			if (!received) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only an exact name match is found here; Unity also treats a name containing '/' as a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(g => g.tag == tag).ToArray(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectField;
		[NonSerialized] internal bool awoken, started;
		public bool enabled { get; set; } = true;

		public GameObject gameObject { get { return gameObjectField; } internal set { gameObjectField = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }

		public void SendMessageUpwards(string methodName, object value = null)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent) received |= Engine.Send(t.gameObject, methodName, value, false);
			if (!received) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		// Deep copies that must not share state with the original (materials, clips, meshes).
		internal virtual void AfterClone() { }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, 0)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
		}

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentField;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] internal Vector3 localPositionField, localScaleField = new Vector3(1, 1, 1);
		[NonSerialized] internal Quaternion localRotationField = Quaternion.identity;

		public Vector3 localPosition { get { return localPositionField; } set { localPositionField = value; } }
		public Vector3 localScale { get { return localScaleField; } set { localScaleField = value; } }
		internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
					localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
				}
			}
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotationField : parent.rotation * localRotationField; }
			set { localRotationField = (parent == null ? value : Quaternion.Inverse(parent.rotation) * value).Normalized(); }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return parentField; }
			set
			{
				Vector3 worldPosition = position, worldScale = lossyScale;
				Quaternion worldRotation = rotation;
				if (parentField != null) parentField.children.Remove(this);
				parentField = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 s = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				localScale = new Vector3(worldScale.x / s.x, worldScale.y / s.y, worldScale.z / s.z);
			}
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public void Rotate(Vector3 eulerAngles) { localRotationField = (localRotationField * Quaternion.Euler(eulerAngles)).Normalized(); }

		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			if (relativeTo == Space.Self) Rotate(new Vector3(x, y, z));
			else rotation = Quaternion.Euler(new Vector3(x, y, z)) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public enum Space { World, Self }
}
