//-- Stand-in for the Unity engine (UnityEngine): runs the scripts as Unity does, its frames driven by a host; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

	//-- The frame loop and the scenes, driven by the host
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> doomed = new List<Object>();
		internal static string nextLevel;
		internal static int frame;
		static bool building;

		public static void Reset () {
			objects.Clear(); routines.Clear(); doomed.Clear(); nextLevel = null;
			Input.held = Input.wasHeld = false;
			lock (Debug.lines) Debug.lines.Clear();
		}

		public static void Frame () {
			frame++;
			Time.time += Time.deltaTime;
			Wake();
			var all = Behaviours();
			foreach (var b in all) {
				if (!b.started && Live(b)) {
					b.started = true;
					if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
				}
			}
			foreach (var b in all) if (Live(b)) Call(b, "Update");
			foreach (var r in routines.ToArray()) if (!r.Step()) routines.Remove(r);
			// Destroyed objects are removed without any OnDestroy call, unlike Unity.
			foreach (var o in doomed.ToArray()) o.Gone();
			doomed.Clear();
			if (nextLevel != null) Load();
			Input.wasHeld = Input.held;
		}

		//-- Calls the method of that name on every component of every active object
		public static void Broadcast (string method, params object[] args) {
			foreach (var b in Behaviours()) if (b.gameObject.activeInHierarchy) Call(b, method, args);
		}

		static void Load () {
			string name = nextLevel;
			nextLevel = null;
			foreach (var g in objects.ToArray()) if (!g.Root().keep) g.Gone();
			Application.loadedLevelName = name;
			building = true;
			if (scenes.TryGetValue(name, out var build)) build();
			building = false;
			Wake();
			// Unity passes the scene's build index; here it is the scene's position among the
			// registered keys.
			Broadcast("OnLevelWasLoaded", scenes.Keys.ToList().IndexOf(name));
		}

		internal static void Wake () {
			if (building) return;
			foreach (var b in Behaviours()) {
				if (!b.awoken && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Call(b, "Awake");
				}
			}
		}

		static bool Live (MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }
		static MonoBehaviour[] Behaviours () { return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

		//-- Runs the named method, private ones too; an exception is logged, as Unity does.
		//-- Null only when there is no such method; a method that returns nothing gives back its MethodInfo
		internal static object Call (object target, string method, params object[] args) {
			var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(i => i.Name == method && i.GetParameters().Length == args.Length);
			if (m == null) return null;
			try {
				return m.Invoke(target, args) ?? m;
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return m;
			}
		}
	}

	internal class Routine {
		MonoBehaviour owner;
		IEnumerator body;
		object wait;
		float until;
		int frame;

		internal Routine (MonoBehaviour owner, IEnumerator body) { this.owner = owner; this.body = body; }

		//-- False when the coroutine has ended
		internal bool Step () {
			if (!owner) return false;
			if (wait is WaitForSeconds && Time.time < until) return true;
			if (wait is WWW w && !w.isDone) return true;
			if (wait == null && frame == Engine.frame) return true;
			try {
				if (!body.MoveNext()) return false;
			} catch (Exception e) {
				Debug.LogError(e);
				return false;
			}
			wait = body.Current;
			frame = Engine.frame;
			if (wait is WaitForSeconds s) until = Time.time + s.seconds;
			return true;
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		//-- The clone is named "NAME(Clone)"
		public static Object Instantiate (Object original) { return new GameObject(original.name + "(Clone)"); }
		public static void Destroy (Object target) { Engine.doomed.Add(target); }
		/// <summary>
		/// Only a GameObject is accepted here; Unity also takes a component and keeps its object.
		/// Load checks only the root's mark, so marking a child does nothing.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).keep = true; }

		internal virtual void Gone () { destroyed = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep;

		public GameObject (string name) : this(name, true) {}
		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// No OnEnable or OnDisable is sent, unlike Unity; activation only runs Awake on scripts
		/// not yet woken.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
			Engine.Wake();
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		//-- Calls the method on every component; with no receiver Unity logs an error
		public void SendMessage (string methodName) {
			bool received = false;
			foreach (var c in components.ToArray()) received |= Engine.Call(c, methodName) != null;
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only an exact name is matched; Unity also accepts a path with "/" separators.
		/// </summary>
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag (string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

		internal GameObject Root () { return transform.parent ? transform.parent.gameObject.Root() : this; }

		internal override void Gone () {
			foreach (var g in Engine.objects.ToArray()) if (g.transform.parent == transform) g.Gone();
			Engine.objects.Remove(this);
			foreach (var c in components) c.destroyed = true;
			base.Gone();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		internal override void Gone () {
			gameObject.components.Remove(this);
			base.Gone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { StartCoroutine(Later(methodName, time)); }
		IEnumerator Later (string methodName, float time) {
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}

		//-- Runs to the first yield now, then on in the frames after Update
		public void StartCoroutine (IEnumerator routine) {
			var r = new Routine(this, routine);
			if (r.Step()) Engine.routines.Add(r);
		}

		public static void print (object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		Vector3 local;

		//-- Children move with their parent (translation only)
		public Vector3 position {
			get { return parent ? parent.position + local : local; }
			set { local = parent ? value - parent.position : value; }
		}
		public Vector3 forward { get { return Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z) * Vector3.forward; } }

		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			if (d.magnitude == 0) return;
			eulerAngles = new Vector3(Mathf.Repeat(-(float)Math.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, 360), Mathf.Repeat((float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 360), 0);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		//-- Degrees; turns about z, then x, then y, as Unity does
		public static Quaternion Euler (float x, float y, float z) {
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}
		static Quaternion Axis (float ax, float ay, float az, float degrees) {
			float h = degrees * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static float LerpAngle (float a, float b, float t) {
			float delta = Repeat(b - a, 360);
			if (delta > 180) delta -= 360;
			return a + delta * Math.Clamp(t, 0, 1);
		}
		internal static float Repeat (float t, float length) { return t - (float)Math.Floor(t / length) * length; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		//-- The max is excluded
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public override string ToString () { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed at 1280×800, unlike a device's real size.
		/// </summary>
		public static int width = 1280, height = 800, sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Time {
		/// <summary>
		/// Every frame advances time by the same 0.02, whatever the real time taken, unlike Unity,
		/// which measures each frame.
		/// </summary>
		public static float deltaTime = 0.02f, time;
	}

	//-- The host sets the pointer and whether it is held down; a test may rest a second finger at secondTouch
	public static class Input {
		public static Vector3 mousePosition;
		public static Vector3? secondTouch;
		public static bool held;
		internal static bool wasHeld;
		//-- A touch is still counted on the frame it ends; the second finger only while the first is down
		public static int touchCount { get { return held || wasHeld ? (secondTouch == null ? 1 : 2) : 0; } }
		/// <summary>
		/// The button number is ignored, so any button reads as pressed; Unity tells buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return held && !wasHeld; }
		/// <summary>
		/// The phase never reads Began or Moved, unlike Unity: a touch is Stationary from its first
		/// frame.
		/// </summary>
		public static Touch GetTouch (int index) { return new Touch { position = index == 0 ? mousePosition : secondTouch.Value, phase = held ? TouchPhase.Stationary : TouchPhase.Ended }; }
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Stationary, Ended, Canceled }

	public static class Application {
		public static string loadedLevelName;
		public static bool isPlaying = true;
		//-- Takes effect at the end of the frame
		public static void LoadLevel (string name) { Engine.nextLevel = name; }
		/// <summary>
		/// Only logs the URL; nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log("OpenURL " + url); }
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		//-- The viewport position times the screen, plus pixelInset
		public Rect GetScreenRect () {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
	}

	public enum TextAnchor { UpperLeft }

	public class RectOffset {
		public int left, right, top, bottom;
		public RectOffset (int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public bool wordWrap, stretchHeight, stretchWidth;
		public RectOffset padding;
	}

	public class Camera : Behaviour {
		public static Camera main { get { var g = GameObject.FindWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; } }
	}

	public class Collider : Component {}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public struct RaycastHit {}

	public static class Physics {
		//-- The active colliders whose object lies within the radius
		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Engine.objects.Where(g => g.activeInHierarchy && (g.transform.position - position).magnitude <= radius)
				.SelectMany(g => g.components.OfType<Collider>()).ToArray();
		}
	}

	//-- A blank placeholder prefab for each file in Resources/; null for any other name
	public static class Resources {
		public static Object Load (string path) {
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")) ? new GameObject(path, false) : null;
		}
	}

	//-- Kept in the file that the setting PLAYERPREFS_FILE names (PlayerPrefs.txt by default), as the device keeps them
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, string> keys;

		static Dictionary<string, string> Keys () {
			string f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
			if (f != file) {
				file = f;
				keys = File.Exists(f) ? File.ReadAllLines(f).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return keys;
		}
		public static int GetInt (string key) { int.TryParse(GetString(key), out int value); return value; }
		public static string GetString (string key) { return Keys().TryGetValue(key, out var value) ? value : ""; }
		public static void SetInt (string key, int value) { SetString(key, value + ""); }
		public static void SetString (string key, string value) {
			Keys()[key] = value;
			File.WriteAllLines(file, keys.Select(p => p.Key + "\t" + p.Value));
		}
	}

	//-- A real HTTP GET; the standard proxy setting (HTTP_PROXY) points it at a server on this machine
	public class WWW {
		static HttpClient client = new HttpClient();
		Task<byte[]> task;
		string url;

		public WWW (string url) { this.url = url; task = client.GetByteArrayAsync(url); }
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return task.Result; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Gives an empty texture named by the URL; Unity decodes the downloaded image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D { name = url }; } }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class ExecuteInEditMode : Attribute {}

	public static class AudioListener {
		public static float volume = 1;
	}

	//-- Printed by the host after each command
	public static class Debug {
		public static List<string> lines = new List<string>();
		public static void Log (object message) { lock (lines) lines.Add(message + ""); }
		public static void LogError (object message) { Log("Error: " + message); }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { Log("DrawRay from " + start + " along " + dir + " " + color); }
	}

	//-- Recorded in the log, nothing drawn
	public static class Gizmos {
		public static Color color;
		public static void DrawWireSphere (Vector3 center, float radius) { Debug.Log("WireSphere at " + center + " radius " + radius + " " + color); }
	}
}
