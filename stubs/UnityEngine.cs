// Stand-in for the Unity engine, which no registry serves and which is not rebuilt here: only the
// members that src/ and the start call, doing what the scripts rely on, and a plain frame loop.
// What a phone would do and nothing here shows is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward = new (0, 0, 1), back = new (0, 0, -1), up = new (0, 1, 0), left = new (-1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
	}
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler (Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}
	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
	public enum Space { World, Self }
	public class HideInInspector : Attribute {}
	public static class Mathf {
		public static float Clamp (float value, float min, float max) { return Math.Clamp (value, min, max); }
		// Like the engine's, .5 goes to the even number.
		public static float Round (float f) { return (float) Math.Round (f); }
	}
	public static class Random {
		static System.Random rng = new System.Random ();
		/// <summary>
		/// NextDouble never reaches 1, so this never returns max, while Unity's float Range can.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) rng.NextDouble () * (max - min); }
	}
	public static class Time {
		/// <summary>
		/// Every frame here lasts a fixed 0.02 seconds, so 50 frames make one second; in Unity,
		/// deltaTime is each frame's measured length.
		/// </summary>
		public static float time, deltaTime = 0.02f;
	}
	public static class Input {
		public static Vector3 acceleration;
	}
	public static class Screen {
		public static int sleepTimeout;
	}
	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}
	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public static class Application {
		public static string levelToLoad;
		public static bool quit;
		/// <summary>
		/// Unlike Unity, nothing loads here: the name is only recorded, and the start's Press loads
		/// it after the pressed method returns.
		/// </summary>
		public static void LoadLevel (string name) { Console.WriteLine ("loads level " + name); levelToLoad = name; }
		public static void OpenURL (string url) { Console.WriteLine ("opens " + url); }
		public static void Quit () { Console.WriteLine ("quits"); quit = true; }
	}
	public static class Handheld {
		public static void Vibrate () { Console.WriteLine ("vibrates"); }
	}
	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only, so nothing persists between runs as Unity's saved prefs do.
		/// </summary>
		public static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue) { return ints.GetValueOrDefault (key, defaultValue); }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public class Object {
		public string name;
		// A copy of the prefab's object and its components, live from the next frame.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Component {
			var go = new GameObject (original.gameObject.name) { tag = original.gameObject.tag };
			go.components = original.gameObject.components.Select (c => c.CopyTo (go)).ToList ();
			go.transform.position = position;
			go.transform.eulerAngles = rotation.eulerAngles;
			return go.GetComponent<T> ();
		}
		// The object leaves the scene at the end of the frame.
		public static void Destroy (GameObject obj) { Engine.doomed.Add (obj); }
	}
	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public List<Component> components = new List<Component> ();
		public GameObject (string name) { this.name = name; AddComponent<Transform> (); Engine.objects.Add (this); }
		public Transform transform { get { return GetComponent<Transform> (); } }
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		/// <summary>
		/// A tag that no object has gives null, as in Unity, but an undefined tag also gives null
		/// here, where Unity throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return Engine.objects.Find (g => g.tag == tag && g.activeSelf); }
	}
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		internal Component CopyTo (GameObject go) {
			var c = (Component) MemberwiseClone ();
			c.gameObject = go;
			return c;
		}
	}
	public class Transform : Component {
		public Vector3 position, eulerAngles;
		// Nothing here that moves in its own space is turned, so both spaces move alike.
		public void Translate (Vector3 translation, Space relativeTo) { position = position + translation; }
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z), Space.Self); }
		public void Rotate (Vector3 eulers, Space relativeTo) { eulerAngles = eulerAngles + eulers; }
	}
	public class Behaviour : Component {
		public bool enabled = true;
	}
	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine (IEnumerator routine) { Engine.Step (this, routine); }
	}
	// A box around its object's position.
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3 (1, 1, 1);
	}
	public class Collision {
		public GameObject gameObject;
	}
	// No animation plays here.
	public class Animator : Component {
		public void SetBool (string name, bool value) {}
	}
	public class AudioClip : Object {}
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		public void Play () { Console.WriteLine ("plays " + clip.name); isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("plays " + clip.name); }
	}
	public class Material {
		public Color color;
	}
	public class Renderer : Component {
		public Material material = new Material ();
	}

	// The engine's frame: Start, Update, coroutines, then box colliders, then what was destroyed goes.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new ();
		static HashSet<(Collider, Collider)> touching = new ();

		public static void Clear () {
			objects.Clear ();
			routines.Clear ();
			touching.Clear ();
		}
		public static void Frame () {
			// What is made during this frame joins from the next.
			var live = objects.Where (g => g.activeSelf).ToArray ();
			var scripts = live.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ();
			Time.time += Time.deltaTime;
			foreach (var m in scripts.Where (m => m.enabled && !m.started)) {
				m.started = true;
				Send (m, "Start", null);
			}
			foreach (var m in scripts.Where (m => m.enabled && m.started))
				Send (m, "Update", null);
			var waiting = routines;
			routines = new ();
			// Coroutines stop only when their object leaves the scene; unlike Unity, deactivating
			// the object does not stop them.
			foreach (var r in waiting.Where (r => objects.Contains (r.owner.gameObject)))
				if (r.at <= Time.time)
					Step (r.owner, r.routine);
				else
					routines.Add (r);
			var colliders = live.SelectMany (g => g.components.OfType<Collider> ()).ToArray ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders [i], b = colliders [j];
					Vector3 d = a.transform.position - b.transform.position, s = a.size + b.size;
					if (Math.Abs (d.x) * 2 >= s.x || Math.Abs (d.y) * 2 >= s.y || Math.Abs (d.z) * 2 >= s.z)
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)))
						continue;
					// Contacts fire without any Rigidbody, which Unity needs on one of the pair,
					// and no Exit or Stay messages are ever sent.
					if (a.isTrigger || b.isTrigger) {
						Send (a.gameObject, "OnTriggerEnter", b);
						Send (b.gameObject, "OnTriggerEnter", a);
					} else {
						Send (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Send (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			touching = now;
			objects.RemoveAll (doomed.Contains);
			doomed.Clear ();
		}
		// Runs a coroutine to its next yield and keeps it until its wait has passed in game time.
		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add ((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
		// The engine's messages reach private methods by name.
		public static void Send (object target, string message, object arg) {
			var scripts = target is GameObject g ? g.components.OfType<MonoBehaviour> ().ToArray () : new [] { target };
			foreach (var m in scripts)
				m.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (m, arg == null ? null : new [] { arg });
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}
