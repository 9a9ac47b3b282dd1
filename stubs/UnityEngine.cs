// Stand-in for the Unity engine: only the members that the game's scripts call, and the frame
// loop that the host (stubs/Host) drives. Nothing is drawn; the art is missing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageSharp;

namespace UnityEngine
{
	public class Object
	{
		internal bool alive = true;
		public string name;

		// true while the object lives, as in Unity
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && o.alive; }

		// the object goes at the end of the frame
		public static void Destroy (Object obj) { Engine.doomed.Add ((GameObject)obj); }

		/// <summary>
		/// This takes only a component; a GameObject argument throws InvalidCastException here,
		/// though Unity accepts one.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj) { ((Component)obj).gameObject.keep = true; }

		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be copied here; any other Object throws InvalidCastException,
			// where Unity copies it.
			GameObject copy = Clone ((GameObject)original);
			copy.name += "(Clone)";
			return copy;
		}

		static GameObject Clone (GameObject original)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag };
			copy.transform.localPosition = original.transform.localPosition;
			foreach (Component c in original.components)
				copy.Attach (c.Copy ());
			foreach (Transform child in original.transform.children)
				Clone (child.gameObject).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal Component Copy ()
		{
			Component c = (Component)MemberwiseClone ();
			c.started = false;
			return c;
		}

		// calls a script's message, if it has one; an exception is printed and the frame goes on
		internal void Send (string message, params object[] args)
		{
			if (this is Behaviour b && !b.enabled)
				return;
			if (!methods.TryGetValue ((GetType (), message), out MethodInfo m))
				methods [(GetType (), message)] = m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (this, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message + " in " + GetType ().Name + "." + message);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StopAllCoroutines () {}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool keep, prefab;

		public GameObject (string name) : this (name, false) {}

		// a prefab is kept aside: not in the scene, and its scripts get no messages
		internal GameObject (string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			transform = new Transform { gameObject = this };
			if (!prefab)
				Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponent (string type) { return components.Find (c => c.GetType ().Name == type); }

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			Attach (c);
			return c;
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (!prefab) {
				c.Send ("Awake");
				c.Send ("OnEnable");
			}
		}

		public static GameObject Find (string name) { return Engine.objects.Find (o => o.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.objects.Find (o => o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.FindAll (o => o.tag == tag).ToArray (); }
	}

	public class Transform
	{
		public GameObject gameObject;
		public Vector3 localPosition;
		internal List<Transform> children = new List<Transform> ();
		Transform _parent;

		public Transform parent {
			get { return _parent; }
			// The old parent keeps this child in its list, and setting null throws
			// NullReferenceException, where Unity detaches the object.
			set { _parent = value; value.children.Add (this); }
		}
	}

	// a 20x20 box whose top-left corner is the local position, y growing upward
	public class Collider : Component {}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public override string ToString () { return "(" + x.ToString ("F1") + ", " + y.ToString ("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Rect
	{
		float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Color
	{
		public float r, g, b;
	}

	public static class Mathf
	{
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture2D : Object
	{
		internal ImageResult image;

		// y counts from the bottom row, as in Unity
		public Color GetPixel (int x, int y)
		{
			// Out-of-range coordinates are not clamped or wrapped as Unity does by wrap mode; they
			// read another row or throw.
			int i = ((image.Height - 1 - y) * image.Width + x) * 4;
			byte[] d = image.Data;
			return new Color { r = d [i] / 255f, g = d [i + 1] / 255f, b = d [i + 2] / 255f };
		}
	}

	public static class Resources
	{
		internal static string folder = Path.Combine (AppContext.BaseDirectory, "Resources");
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		// a prefab the host registered, a .txt as a TextAsset or a .png as a Texture2D; else null
		public static Object Load (string path)
		{
			string file = Path.Combine (folder, path);
			if (prefabs.TryGetValue (path, out GameObject prefab))
				return prefab;
			if (File.Exists (file + ".txt"))
				return new TextAsset { text = File.ReadAllText (file + ".txt") };
			if (File.Exists (file + ".png"))
				return new Texture2D { image = ImageResult.FromMemory (File.ReadAllBytes (file + ".png"), ColorComponents.RedGreenBlueAlpha) };
			return null;
		}

		public static Object Load (string path, Type type)
		{
			Object o = Load (path);
			return type.IsInstanceOfType (o) ? o : null;
		}

		public static void UnloadUnusedAssets () {}
	}

	public enum KeyCode { Escape, Mouse0 }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// the mouse alone: there are no touches
	public static class Input
	{
		internal static bool down, held, up, escape;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// This is always zero, so touch input never arrives and only the mouse key reports
		/// anything.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		/// <summary>
		/// Any key but Mouse0 reports the escape flag, while GetKeyUp and GetKey are always false
		/// for Escape.
		/// </summary>
		public static bool GetKeyDown (KeyCode key) { return key == KeyCode.Mouse0 ? down : escape; }
		public static bool GetKeyUp (KeyCode key) { return key == KeyCode.Mouse0 && up; }
		public static bool GetKey (KeyCode key) { return key == KeyCode.Mouse0 && held; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Time
	{
		/// <summary>
		/// A fixed 0.02 seconds per frame, not the measured time Unity gives.
		/// </summary>
		public static float deltaTime { get { return Engine.frameTime; } }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// kept in a file in the working directory, so that it survives a restart
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (kv => kv [0], kv => int.Parse (kv [1])) : new Dictionary<string, int> ();
				return prefs;
			}
		}

		public static bool HasKey (string key) { return Prefs.ContainsKey (key); }
		public static int GetInt (string key) { return Prefs.TryGetValue (key, out int value) ? value : 0; }

		public static void SetInt (string key, int value)
		{
			Prefs [key] = value;
			// The whole file is rewritten on every SetInt, where Unity writes at Save or on quit.
			File.WriteAllLines (file, Prefs.Select (kv => kv.Key + "=" + kv.Value));
		}
	}

	public static class Application
	{
		// at the end of the frame
		public static void LoadLevel (string name) { Engine.level = name; }

		public static void Quit ()
		{
			Console.WriteLine ("application: quit");
			Engine.quit = true;
		}
	}

	// the clips are blank placeholders: a name alone
	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("sound: " + clip.name); }
	}

	// Sign-in stand-in for Google Play Games: a local player, the unlocked achievements and
	// each leaderboard's best score, kept while the program runs.
	public static class Social
	{
		public static LocalUser localUser = new LocalUser ();
		static SortedSet<string> achievements = new SortedSet<string> ();
		static SortedDictionary<string, long> scores = new SortedDictionary<string, long> ();

		public static void ReportProgress (string id, double progress, Action<bool> callback)
		{
			if (progress >= 100.0)
				achievements.Add (id);
			Console.WriteLine ("social: achievement " + id + " " + progress + "%");
			callback (true);
		}

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			if (!scores.ContainsKey (board) || score > scores [board])
				scores [board] = score;
			Console.WriteLine ("social: score " + score + " to " + board);
			callback (true);
		}

		public static void ShowAchievementsUI () { Console.WriteLine ("social: achievements [" + string.Join (", ", achievements) + "]"); }
		public static void ShowLeaderboardUI () { Console.WriteLine ("social: leaderboard [" + string.Join (", ", scores.Select (s => s.Key + " " + s.Value)) + "]"); }
	}

	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate (Action<bool> callback)
		{
			// This always succeeds at once, with no sign-in screen.
			authenticated = true;
			Console.WriteLine ("social: signed in as local player");
			callback (true);
		}
	}

	// the frame loop: Start, FixedUpdate, triggers, Update, the deferred destroys, a pending load
	internal static class Engine
	{
		internal const float frameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static HashSet<GameObject> doomed = new HashSet<GameObject> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		internal static string scene, level;
		internal static bool quit;
		internal static Action<string> buildScene;

		internal static void Frame ()
		{
			if (quit)
				return;
			Start ();
			// FixedUpdate runs exactly once per frame, before Update, where Unity may run it zero
			// or several times per frame.
			Each ("FixedUpdate");
			Triggers ();
			Each ("Update");
			Sweep ();
			if (level != null) {
				foreach (GameObject go in objects.ToArray ())
					if (!go.keep)
						Remove (go);
				scene = level;
				level = null;
				buildScene (scene);
				// the new scene is first drawn after its behaviours' Start, and without what they destroyed
				Start ();
				Sweep ();
			}
		}

		static void Start ()
		{
			for (int i = 0; i < objects.Count; i++)
				foreach (Component c in objects [i].components.ToArray ())
					if (!c.started && (!(c is Behaviour b) || b.enabled)) {
						c.started = true;
						c.Send ("Start");
					}
		}

		static void Sweep ()
		{
			foreach (GameObject go in doomed)
				Remove (go);
			doomed.Clear ();
		}

		static void Each (string message)
		{
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (c.started)
						c.Send (message);
		}

		// OnTriggerEnter goes to both objects when two boxes begin to overlap
		static void Triggers ()
		{
			// Any two colliders count here, with no trigger flag or rigidbody as Unity needs, and
			// OnTriggerExit and OnTriggerStay are never sent.
			List<Collider> boxes = objects.Select (o => o.GetComponent<Collider> ()).Where (c => c != null).ToList ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					Vector3 p = boxes [i].transform.localPosition, q = boxes [j].transform.localPosition;
					if (Math.Abs (p.x - q.x) >= 20 || Math.Abs (p.y - q.y) >= 20)
						touching.Remove ((boxes [i], boxes [j]));
					else if (touching.Add ((boxes [i], boxes [j]))) {
						Enter (boxes [i].gameObject, boxes [j]);
						Enter (boxes [j].gameObject, boxes [i]);
					}
				}
		}

		static void Enter (GameObject go, Collider other)
		{
			foreach (Component c in go.components.ToArray ())
				c.Send ("OnTriggerEnter", other);
		}

		static void Remove (GameObject go)
		{
			if (!go.alive)
				return;
			go.alive = false;
			objects.Remove (go);
			// This sends OnDisable but no OnDestroy, unlike Unity.
			foreach (Component c in go.components) {
				c.Send ("OnDisable");
				c.alive = false;
			}
			foreach (Transform child in go.transform.children)
				Remove (child.gameObject);
		}
	}
}
