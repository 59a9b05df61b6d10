// Stand-in for the Unity 4 engine (a host program that is not rebuilt here): the members the game's scripts call,
// a plain game loop (Engine) that the start and the tests drive, WWW over real HTTP, in-memory PlayerPrefs,
// Resources beside the program, and AndroidJavaClass for the game's Android activity (AdMob, rating, Google+).
// What a player would see is printed, one line per call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Only null gives false here; Unity's operator also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool (Object o) { return o != null; }
		/// <summary>
		/// Empty here; in Unity it keeps the object through level loads, though this LoadLevel
		/// destroys nothing anyway.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) { }
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class GameObject : Object
	{
		public Transform transform = new Transform();
		public GUITexture guiTexture;
		public bool activeInHierarchy = true;

		public Component AddComponent (string className) {
			return AddComponent(typeof(GameObject).Assembly.GetType(className) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + className));
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			if (c is GUITexture) guiTexture = (GUITexture)c;
			if (c is MonoBehaviour) Engine.Add((MonoBehaviour)c);
			return c;
		}

		public void SetActive (bool value) {
			activeInHierarchy = value;
			if (guiTexture) Console.WriteLine("GUITexture " + guiTexture.texture.name + (value ? " shown" : " hidden"));
		}
	}

	public class Transform { public Vector3 position, localScale; }

	public class Texture : Object { public string name; }

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Texture texture;

		public Rect GetScreenRect () {
			Vector3 p = gameObject.transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	/// <summary>
	/// A fixed 480 by 800 screen, whereas Unity reports the real screen size.
	/// </summary>
	public static class Screen { public static int width = 480, height = 800; }

	public static class Time { public static float time; }

	public enum KeyCode { Escape }

	public static class Input
	{
		public static KeyCode? keyDown;
		public static bool mouseUp;
		public static Vector3 mousePosition;
		public static bool GetKeyDown (KeyCode key) { return keyDown == key; }
		/// <summary>
		/// The button argument is ignored, unlike Unity, which reports only the given button.
		/// </summary>
		public static bool GetMouseButtonUp (int button) { return mouseUp; }
	}

	public static class Application
	{
		public static string loadedLevelName;

		/// <summary>
		/// Loads at once and sends OnLevelWasLoaded with 0 to every behaviour, while Unity finishes
		/// the load later, destroys the scene's objects and passes the level index.
		/// </summary>
		public static void LoadLevel (string name) {
			Console.WriteLine("Application.LoadLevel " + name);
			loadedLevelName = name;
			foreach (MonoBehaviour b in Engine.behaviours.ToArray()) Engine.Send(b, "OnLevelWasLoaded", 0);
		}

		public static void OpenURL (string url) { Console.WriteLine("Application.OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		public static Dictionary<string, string> values = new Dictionary<string, string>();
		public static bool HasKey (string key) { return values.ContainsKey(key); }
		public static void SetString (string key, string value) { values[key] = value; }
		public static string GetString (string key) { return HasKey(key) ? values[key] : ""; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
	}

	public class TextAsset : Object { public string text; }

	public static class Resources
	{
		public static Object Load (string name) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*") : new string[0];
			return files.Length == 0 ? null : new TextAsset { text = File.ReadAllText(files[0]) };
		}
	}

	public class AndroidJavaClass
	{
		string className;
		public AndroidJavaClass (string className) { this.className = className; }
		public void CallStatic (string methodName, params object[] args) {
			Console.WriteLine("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(",", args) + ")");
		}
	}

	public class WaitForSeconds
	{
		public float until;
		public WaitForSeconds (float seconds) { until = Time.time + seconds; }
	}

	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		string url;
		byte[] body;
		public string error;

		public WWW (string url) {
			this.url = url;
			string server = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
			if (!string.IsNullOrEmpty(server)) url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
			try {
				// The download blocks here, up to the 10 s timeout, while Unity's WWW downloads
				// asynchronously until it is yielded on.
				HttpResponseMessage response = client.GetAsync(url).Result;
				if (response.IsSuccessStatusCode) body = response.Content.ReadAsByteArrayAsync().Result;
				else error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public string text { get { return System.Text.Encoding.UTF8.GetString(body); } }
		/// <summary>
		/// A texture named by the URL, ignoring the bytes, unlike Unity, which decodes the
		/// downloaded image.
		/// </summary>
		public Texture texture { get { return new Texture { name = url }; } }
	}

	public class MonoBehaviour : Component
	{
		public static void print (object message) { Console.WriteLine(message); }

		public void StartCoroutine (IEnumerator routine) { Engine.Step(routine); }

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
		}
	}

	// The host's side of the loop: the start and the tests run frames through it.
	public static class Engine
	{
		const float frameTime = 0.05f;
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static List<MonoBehaviour> started = new List<MonoBehaviour>();
		static List<IEnumerator> coroutines = new List<IEnumerator>();

		internal static void Add (MonoBehaviour b) {
			behaviours.Add(b);
			Send(b, "Awake");
		}

		internal static object Send (MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			try {
				return m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void Step (IEnumerator routine) {
			coroutines.Remove(routine);
			try {
				if (routine.MoveNext()) coroutines.Add(routine);
			} catch (Exception e) {
				Debug.LogError(e);
			}
		}

		public static void Frame () {
			Time.time += frameTime;
			IEnumerator[] waiting = coroutines.ToArray();
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (started.Contains(b) || !b.gameObject.activeInHierarchy) continue;
				started.Add(b);
				IEnumerator routine = Send(b, "Start") as IEnumerator;
				if (routine != null) Step(routine);
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.gameObject.activeInHierarchy) Send(b, "Update");
			}
			foreach (IEnumerator routine in waiting) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				if (wait == null || Time.time >= wait.until) Step(routine);
			}
			foreach (Tuple<MonoBehaviour, string, float> call in invokes.ToArray()) {
				if (Time.time < call.Item3) continue;
				invokes.Remove(call);
				Send(call.Item1, call.Item2);
			}
			Input.keyDown = null;
			Input.mouseUp = false;
		}

		public static void Run (float seconds) {
			for (float end = Time.time + seconds; Time.time < end - frameTime / 2; ) Frame();
		}

		public static void Reset () {
			behaviours.Clear(); invokes.Clear(); started.Clear(); coroutines.Clear(); PlayerPrefs.values.Clear();
			Time.time = 0;
			Application.loadedLevelName = null;
		}
	}
}
