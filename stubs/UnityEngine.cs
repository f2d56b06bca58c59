// Plain stand-in for the Unity engine, which cannot run here. It keeps Unity's names and signatures
// for only what the game's scripts and the start call: one flat scene of objects (no rendering,
// physics or hierarchy), Unity's messages to the scripts, coroutines, and PlayerPrefs kept in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T Instantiate<T> (T original) where T : Object {
			var g = original as GameObject;
			var copy = new GameObject (g.name + "(Clone)") { tag = g.tag };
			copy.parts = g.parts.Select (c => c.CopyTo (copy)).ToList ();
			copy.Wake ();
			return copy as T;
		}

		public static void Destroy (Object obj) {
			GameObject.scene.Remove (obj as GameObject);
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> parts = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			scene.Add (this);
		}

		public Transform transform => GetComponent<Transform> ();
		internal bool Live => activeSelf && !SceneManager.loading && scene.Contains (this);
		internal MonoBehaviour[] Scripts => parts.OfType<MonoBehaviour> ().ToArray ();

		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			parts.Add (c);
			return c;
		}

		public T GetComponent<T> () => parts.OfType<T> ().FirstOrDefault ();

		// Awake once when first active in the scene, OnEnable on each activation.
		internal void Wake () {
			if (!Live) return;
			foreach (var s in Scripts) {
				if (!s.awoken) { s.awoken = true; s.Send ("Awake"); }
				if (s.enabled) s.Send ("OnEnable");
			}
		}

		public void SetActive (bool value) {
			bool was = Live;
			activeSelf = value;
			if (value && !was) Wake ();
			else if (was && !value) foreach (var s in Scripts) if (s.enabled) s.Send ("OnDisable");
		}

		// Reaches disabled scripts too, as Unity's SendMessage and trigger messages do.
		public void SendMessage (string methodName, object value = null) {
			foreach (var s in Scripts) s.Send (methodName, value);
		}

		public static GameObject Find (string name) => scene.FirstOrDefault (g => g.activeSelf && g.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => scene.FirstOrDefault (g => g.activeSelf && g.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal Component CopyTo (GameObject owner) {
			var c = (Component) MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}

		// Calls a script's method by name, as the engine does; an exception is logged and play goes on.
		internal void Send (string method, object value = null) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (this, m.GetParameters ().Length == 0 ? null : new [] { value });
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public class Behaviour : Component {
		bool on = true;

		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				if (gameObject.Live) Send (value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal static List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new ();

		// Runs to the first yield at once, then on after WaitForSeconds of frame time.
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add ((this, routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// One frame: a pending scene load, the frame's input, Start before a script's first Update,
		// Update for enabled scripts on active objects, then due coroutines.
		internal static void Frame (float dt, Action input) {
			SceneManager.Load ();
			Time.deltaTime = dt;
			Time.now += dt;
			input?.Invoke ();
			MonoBehaviour first;
			while ((first = GameObject.scene.SelectMany (g => g.Scripts).FirstOrDefault (s => !s.started && s.enabled && s.gameObject.Live)) != null) {
				first.started = true;
				first.Send ("Start");
			}
			foreach (var s in GameObject.scene.ToArray ().SelectMany (g => g.Scripts))
				if (s.started && s.enabled && s.gameObject.Live) s.Send ("Update");
			routines.RemoveAll (r => !r.owner.gameObject.Live);
			var due = routines.Where (r => r.wake <= Time.now + 1e-4).ToArray ();
			routines.RemoveAll (due.Contains);
			foreach (var r in due) r.owner.StartCoroutine (r.routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3 (0, 1, 0);
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		public void Rotate (Vector3 axis, float angle) {
			var e = rotation.eulerAngles;
			rotation.eulerAngles = new Vector3 (e.x + axis.x * angle, e.y + axis.y * angle, e.z + axis.z * angle);
		}

		public void LookAt (Transform target) {
			float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
			rotation.eulerAngles = new Vector3 (-MathF.Atan2 (y, MathF.Sqrt (x * x + z * z)) / Mathf.Deg2Rad, MathF.Atan2 (x, z) / Mathf.Deg2Rad, 0);
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class AudioSource : Behaviour {
		public void Play () => Console.WriteLine ("sound " + gameObject.name);
	}

	public static class Time {
		public static float deltaTime;
		internal static double now;
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static KeyCode? down;
		internal static float mouseX;
		public static bool GetKeyDown (KeyCode key) => down == key;
		public static float GetAxis (string axisName) => axisName == "Mouse X" ? mouseX : 0;
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180;
	}

	// There is no browser here: OpenURL prints the address. Quit ends the game.
	public static class Application {
		internal static bool quit;
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
		public static void Quit () { Console.WriteLine ("Quit"); quit = true; }
	}

	// Saved values live in a plain file in the working folder, so they outlive a run.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read () => File.Exists (file)
			? File.ReadLines (file).Select (l => l.Split ('=')).ToDictionary (a => a [0], a => int.Parse (a [1]))
			: new Dictionary<string, int> ();

		public static bool HasKey (string key) => Read ().ContainsKey (key);
		public static int GetInt (string key) => Read ().GetValueOrDefault (key);

		public static void SetInt (string key, int value) {
			var all = Read ();
			all [key] = value;
			File.WriteAllLines (file, all.Select (p => p.Key + "=" + p.Value));
		}
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Random {
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
	public class Image : Behaviour { public Color32 color; }
	public class Button : Behaviour { }
	public class Slider : Behaviour { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		internal static Dictionary<string, Action> scenes = new ();
		internal static string current, next;
		internal static bool loading;

		// Completes at the next frame; names match without regard to case.
		public static void LoadScene (string sceneName) => next = sceneName;

		internal static void Load () {
			var name = scenes.Keys.FirstOrDefault (k => string.Equals (k, next, StringComparison.OrdinalIgnoreCase));
			next = null;
			if (name == null) return;
			current = name;
			GameObject.scene.Clear ();
			loading = true;
			scenes [name] ();
			loading = false;
			foreach (var g in GameObject.scene.ToArray ()) g.Wake ();
		}
	}
}
