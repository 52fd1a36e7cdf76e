// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: only the members these scripts
// call, and Scene, the host's part, which runs a frame and ends a screen. It draws nothing and plays
// no sound; the phone's storage is the folder named by EXTERNAL_STORAGE.
using System.Collections;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public class Object {
		public string name;
		public static void DontDestroyOnLoad (Object target) { ((GameObject) target).kept = true; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void StartCoroutine (IEnumerator routine) { Scene.Resume (new Scene.Routine { owner = this, body = routine }); }
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> live = new ();
		internal readonly List<Component> components = new ();
		internal bool kept;
		public Transform transform;
		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			live.Add (this);
		}
		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			Scene.Call (component, "Awake");
			return component;
		}
		// Every object here is a root object, so a leading '/' changes nothing.
		public static GameObject Find (string name) { return live.Find (g => g.name == name.TrimStart ('/')); }
		public void SendMessage (string methodName, object value) {
			foreach (var component in components.ToArray ()) Scene.Call (component, methodName, value);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new (0, 0, 1);
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public void LookAt (Vector3 target) {
			var to = new Vector3 (target.x - position.x, target.y - position.y, target.z - position.z);
			var length = MathF.Sqrt (to.x * to.x + to.y * to.y + to.z * to.z);
			if (length > 0) forward = to * (1 / length);
		}
		// Moves along the object's own axes: right is world up crossed with forward, up is forward
		// crossed with right, as in Unity's left-handed space.
		public void Translate (Vector3 translation) {
			var flat = MathF.Sqrt (forward.x * forward.x + forward.z * forward.z);
			var right = new Vector3 (forward.z / flat, 0, -forward.x / flat);
			var up = new Vector3 (forward.y * right.z, forward.z * right.x - forward.x * right.z, -forward.y * right.x);
			position = new Vector3 (
				position.x + right.x * translation.x + up.x * translation.y + forward.x * translation.z,
				position.y + up.y * translation.y + forward.y * translation.z,
				position.z + right.z * translation.x + up.z * translation.y + forward.z * translation.z);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 operator * (Vector3 v, float d) { return new Vector3 (v.x * d, v.y * d, v.z * d); }
	}

	public static class Random {
		static readonly System.Random source = new ();
		public static int Range (int min, int max) { return source.Next (min, max); }
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Texture2D : Object {}
	public class AudioClip : Object {}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("sound " + clip.name); }
	}

	public class GUIContent {
		public string text;
	}

	public class HideInInspector : Attribute {}

	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, string> values;
		static Dictionary<string, string> Values () {
			var path = Path.Combine (Phone.Root, "PlayerPrefs.json");
			if (path != file) {
				file = path;
				values = File.Exists (path) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (path)) : new ();
			}
			return values;
		}
		static void Set (string key, string value) {
			Values ()[key] = value;
			Directory.CreateDirectory (Phone.Root);
			File.WriteAllText (file, JsonSerializer.Serialize (values));
		}
		public static int GetInt (string key) { return Values ().TryGetValue (key, out var v) && int.TryParse (v, out var i) ? i : 0; }
		public static string GetString (string key) { return Values ().TryGetValue (key, out var v) ? v : ""; }
		public static void SetInt (string key, int value) { Set (key, value.ToString ()); }
		public static void SetString (string key, string value) { Set (key, value); }
	}

	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard {
		// The keyboard last opened, for the host to type into.
		public static TouchScreenKeyboard current;
		public string text;
		public bool active, done;
		public static TouchScreenKeyboard Open (string text, TouchScreenKeyboardType type) {
			return current = new TouchScreenKeyboard { text = text, active = true };
		}
		public void Done () { active = false; done = true; }
	}

	public enum KeyCode { Home, Escape }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Input {
		public static readonly HashSet<KeyCode> held = new ();
		public static DeviceOrientation deviceOrientation;
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
	}

	public static class Application {
		public static string levelAsked;
		public static bool quitted;
		public static string persistentDataPath { get { return Path.Combine (Phone.Root, "Android", "data", "app", "files"); } }
		public static void LoadLevel (string name) { levelAsked = name; }
		public static void Quit () { quitted = true; }
		// No renderer: the capture is an empty placeholder file.
		public static void CaptureScreenshot (string filename) { Phone.Write (Path.Combine (persistentDataPath, filename)); }
	}

	// The phone's storage, one folder on this machine.
	internal static class Phone {
		const string Android = "/storage/emulated/0";
		internal static string Root { get { return Path.GetFullPath (Environment.GetEnvironmentVariable ("EXTERNAL_STORAGE") ?? "storage"); } }
		internal static string Local (string path) { return path.StartsWith (Android) ? Root + path.Substring (Android.Length) : path; }
		internal static void Write (string path) {
			path = Path.GetFullPath (Local (path));
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllBytes (path, []);
		}
	}

	public static class Scene {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
		}
		static readonly List<Routine> routines = new ();

		// Runs the routine up to its next wait; a routine that ends is dropped.
		internal static void Resume (Routine routine) {
			routines.Remove (routine);
			if (!routine.body.MoveNext ()) return;
			routine.until = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			routines.Add (routine);
		}

		internal static object Call (object target, string method, params object[] args) {
			var found = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return found == null ? null : found.Invoke (target, args);
		}

		// One frame: time moves on by seconds x timeScale, new behaviours start, every behaviour
		// updates, then the coroutines that are due resume.
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var due = routines.FindAll (r => r.until <= Time.time);
			foreach (var g in GameObject.live.ToArray ())
				foreach (var component in g.components.ToArray ())
					if (component is MonoBehaviour behaviour) {
						if (!behaviour.started) {
							behaviour.started = true;
							if (Call (behaviour, "Start") is IEnumerator start) behaviour.StartCoroutine (start);
						}
						Call (behaviour, "Update");
					}
			foreach (var routine in due)
				if (routines.Contains (routine)) Resume (routine);
		}

		// Ends the current screen's objects and their coroutines; everything also ends the kept
		// ones and turns the clock back, as a restart of the app does.
		public static void Unload (bool everything = false) {
			GameObject.live.RemoveAll (g => everything || !g.kept);
			routines.RemoveAll (r => !GameObject.live.Contains (r.owner.gameObject));
			TouchScreenKeyboard.current = null;
			if (everything) {
				Time.time = 0;
				Time.timeScale = 1;
			}
		}
	}
}
