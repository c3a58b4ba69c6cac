// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), which is not on this
// machine: the members that src/ calls, and the engine rules the scripts rely on (active hierarchy,
// Awake/OnEnable/Start/Update, the engine's null for destroyed objects, scene loads, PlayerPrefs).
// Engine and SceneManager.Register are the host's part: the frame step and the scene builders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name;

		static bool IsNull (Object o)
		{
			return (object)o == null || o.destroyed;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			return IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy (Object obj)
		{
			Engine.destroyQueue.Add (obj);
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public string tag = "Untagged";

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component
		{
			T component = (T)Activator.CreateInstance (typeof(T));
			component.gameObject = this;
			components.Add (component);
			if (!Engine.loading && activeInHierarchy) {
				Engine.Enable (component);
			}
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!Engine.loading && !was && activeInHierarchy) {
				Engine.Activate (this);
			}
		}

		// Calls the named method, private ones too, on each component that has it.
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ()) {
				Engine.Call (c, methodName, value);
			}
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awake;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public bool CompareTag (string tag)
		{
			return gameObject.tag == tag;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent { get; private set; }

		public void SetParent (Transform newParent)
		{
			if (parent != null) {
				parent.children.Remove (this);
			}
			parent = newParent;
			if (parent != null) {
				parent.children.Add (this);
			}
		}
	}

	/// <summary>
	/// The host's part of the engine: the frame step and the scene loads.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		internal static bool loading;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		internal static void Call (Component c, string method, params object[] args)
		{
			Type type = c.GetType ();
			if (!methods.TryGetValue ((type, method), out MethodInfo m)) {
				m = type.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods [(type, method)] = m;
			}
			if (m == null) {
				return;
			}
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}

		internal static void Enable (Component c)
		{
			if (!c.awake) {
				c.awake = true;
				Call (c, "Awake");
			}
			Call (c, "OnEnable");
		}

		// The object has just become active in the hierarchy: so have its active children.
		internal static void Activate (GameObject g)
		{
			foreach (Component c in g.components.ToArray ()) {
				Enable (c);
			}
			foreach (Transform child in g.transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) {
					Activate (child.gameObject);
				}
			}
		}

		static bool Live (Component c)
		{
			return !c.destroyed && c.awake && c.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// One frame of the given length: Start and Update of the active components, then the
		/// destroys and the scene load asked for during it. The input set for it is then cleared.
		/// </summary>
		public static void Step (float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Component[] all = objects.SelectMany (g => g.components).ToArray ();
			foreach (Component c in all) {
				if (Live (c) && !c.started) {
					c.started = true;
					Call (c, "Start");
				}
			}
			foreach (Component c in all) {
				if (Live (c) && c.started) {
					Call (c, "Update");
				}
			}
			foreach (Object o in destroyQueue.ToArray ()) {
				if (o is GameObject g) {
					Remove (g);
				} else if (o is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove (c);
				}
			}
			destroyQueue.Clear ();
			Input.touches.Clear ();
			Input.keysDown.Clear ();
			if (SceneManager.pending >= 0) {
				Load (SceneManager.pending);
			}
		}

		static void Remove (GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray ()) {
				Remove (child.gameObject);
			}
			g.destroyed = true;
			foreach (Component c in g.components) {
				c.destroyed = true;
			}
			objects.Remove (g);
		}

		/// <summary>
		/// Destroys every object of the scene and builds scene index with its registered code;
		/// PlayerPrefs and static fields stay.
		/// </summary>
		public static void Load (int index)
		{
			SceneManager.pending = -1;
			foreach (GameObject g in objects.ToArray ()) {
				Remove (g);
			}
			destroyQueue.Clear ();
			loading = true;
			try {
				SceneManager.builders [index] ();
			} finally {
				loading = false;
			}
			SceneManager.loadedSceneIndex = index;
			foreach (GameObject g in objects.ToArray ()) {
				if (g.transform.parent == null && g.activeSelf) {
					Activate (g);
				}
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		// The upper bound is excluded, as for the engine's int overload.
		public static int Range (int min, int max)
		{
			return max <= min ? min : random.Next (min, max);
		}
	}

	/// <summary>
	/// A key-value store written to a file at each change; path is settable (the tests use their own).
	/// </summary>
	public static class PlayerPrefs
	{
		static string file = System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "fishing-stand-in", "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (file)) {
						foreach (string line in File.ReadAllLines (file)) {
							int eq = line.LastIndexOf ('=');
							values [line.Substring (0, eq)] = int.Parse (line.Substring (eq + 1));
						}
					}
				}
				return values;
			}
		}

		static void Save ()
		{
			Directory.CreateDirectory (System.IO.Path.GetDirectoryName (System.IO.Path.GetFullPath (file)));
			File.WriteAllLines (file, Values.Select (kv => kv.Key + "=" + kv.Value));
		}

		public static int GetInt (string key, int defaultValue)
		{
			return Values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		// Only ints are ever set, so a float key always gives the caller's default.
		public static float GetFloat (string key, float defaultValue)
		{
			return defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
			Save ();
		}

		public static bool HasKey (string key)
		{
			return Values.ContainsKey (key);
		}

		public static void DeleteKey (string key)
		{
			Values.Remove (key);
			Save ();
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Application
	{
		public static bool isMobilePlatform {
			get { return false; }
		}

		public static void LoadLevel (int index)
		{
			SceneManager.LoadScene (index);
		}

		// No browser here: the URL goes to the log.
		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier {
			get { return Convert.ToHexString (SHA1.HashData (Encoding.UTF8.GetBytes (Environment.MachineName))).ToLowerInvariant (); }
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { U }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// The host fills touches and keysDown for one frame; Engine.Step clears them.
	/// </summary>
	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch> ();
		public static readonly List<KeyCode> keysDown = new List<KeyCode> ();

		public static int touchCount {
			get { return touches.Count; }
		}

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this [int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360.0;
			double s = Math.Sin (half) / Math.Sqrt (axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			return new Quaternion ((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos (half));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	/// <summary>
	/// An orthographic camera looking along +z.
	/// </summary>
	public class Camera : Component
	{
		public float orthographicSize = 5f;

		public static Camera main {
			get { return FindObjectsOfType<Camera> ().FirstOrDefault (c => c.CompareTag ("MainCamera")); }
		}

		public Ray ScreenPointToRay (Vector3 pos)
		{
			Vector3 p = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Ray (new Vector3 (p.x + (pos.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				p.y + (pos.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z), new Vector3 (0, 0, 1));
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		// The slab test against the box's bounds, scaled by localScale, not rotated.
		internal bool Hits (Ray ray)
		{
			double near = 0, far = double.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float mid = transform.position [i] + center [i], half = size [i] * transform.localScale [i] / 2;
				float o = ray.origin [i], d = ray.direction [i];
				if (d == 0) {
					if (o < mid - half || o > mid + half) {
						return false;
					}
					continue;
				}
				double t1 = (mid - half - o) / d, t2 = (mid + half - o) / d;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far;
		}
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray)
		{
			return Object.FindObjectsOfType<BoxCollider> ().Any (b => b.Hits (ray));
		}
	}

	public class Collider2D : Component
	{
	}

	// No sound device here: playing is silent.
	public class AudioSource : Component
	{
		public void Play ()
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// No animation here: playing a state shows nothing.
	public class Animator : Component
	{
		public void Play (string stateName)
		{
		}
	}

	/// <summary>
	/// A blank placeholder: the art is not here, only its name.
	/// </summary>
	public class Sprite : Object
	{
		public Sprite (string name)
		{
			this.name = name;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action> ();
		internal static int pending = -1;

		public static int loadedSceneIndex { get; internal set; } = -1;

		// The host registers the code that builds each scene index.
		public static void Register (int index, Action build)
		{
			builders [index] = build;
		}

		// The load happens at the end of the current frame.
		public static void LoadScene (int index)
		{
			pending = index;
		}
	}
}
