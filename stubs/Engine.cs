// Stand-in for the Unity 4 engine's player loop and its statics (Time, Application, Input, Debug,
// PlayerPrefs, Screen). Not the engine: a plain replacement that runs frames as Unity does, for the
// host (the example and the tests) to drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: levels, frames, input, and what was printed.</summary>
	internal static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double due;
			public int frame;
			/// <summary>Runs the body to its next yield; false once it has ended.</summary>
			public bool Step()
			{
				try {
					if (!body.MoveNext())
						return false;
				}
				catch (Exception e) {
					Report(e);
					return false;
				}
				WaitForSeconds wait = body.Current as WaitForSeconds;
				due = time + (wait == null ? 0 : wait.seconds);
				frame = frameCount;
				return true;
			}
		}
		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<double, Object>> destroyQueue = new List<KeyValuePair<double, Object>>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static readonly List<string> log = new List<string>();
		static HashSet<string> loggedLastFrame = new HashSet<string>(), loggedThisFrame = new HashSet<string>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static double time;
		internal static int frameCount;
		internal static int? pendingLevel;
		internal static float frameSeconds = 1 / 30f;

		/// <summary>Forgets every object, level, setting and static of the engine.</summary>
		internal static void Reset()
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear(); destroyQueue.Clear(); routines.Clear(); invokes.Clear(); levels.Clear(); log.Clear();
			time = 0; frameCount = 0; pendingLevel = null;
			Time.timeScale = 1; Time.deltaTime = 0;
			PlayerPrefs.DeleteAll();
			AudioListener.volume = 1;
			Application.loadedLevel = -1; Application.loadedLevelName = null;
			GUI.drawn.Clear();
		}

		internal static void AddLevel(int index, string name, Action build) { levels[index] = new KeyValuePair<string, Action>(name, build); }

		/// <summary>A message printed on the previous frame too is not printed again.</summary>
		internal static void Log(string message)
		{
			// Unity's Debug.Log prints every call. Here a message that was also printed on the
			// previous frame is skipped, so a message logged every frame appears once.
			loggedThisFrame.Add(message);
			if (loggedLastFrame.Contains(message))
				return;
			log.Add(message);
			Console.WriteLine(message);
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException)
				e = e.InnerException;
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Log(e.GetType().Name + ": " + e.Message + "\n  " + at);
		}

		/// <summary>Calls a script's method by name, private and inherited ones too, if it has one.</summary>
		internal static void Call(MonoBehaviour mb, string name)
		{
			string key = mb.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null)
				return;
			try {
				m.Invoke(mb, null);
			}
			catch (Exception e) {
				Report(e);
			}
		}

		static bool Running(MonoBehaviour mb) { return mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && Running((MonoBehaviour)c))
						found.Add((MonoBehaviour)c);
			return found;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Scripts())
				if (mb.started && Running(mb))
					Call(mb, method);
		}

		/// <summary>One frame: Awake, Start, Update, Invoke, coroutines, LateUpdate, OnGUI, then destroys and a level load.</summary>
		internal static void Frame()
		{
			frameCount++;
			// deltaTime is always a fixed 1/30 s times timeScale, whereas Unity measures the real
			// length of each frame.
			Time.deltaTime = frameSeconds * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour mb in scripts)
				if (!mb.awoken && Running(mb)) {
					mb.awoken = true;
					Call(mb, "Awake");
				}
			foreach (MonoBehaviour mb in scripts)
				if (!mb.started && Running(mb)) {
					mb.started = true;
					Call(mb, "Start");
				}
			Each("Update");
			foreach (Pending p in invokes.ToArray())
				if (p.due <= time && invokes.Remove(p) && !p.owner.destroyed)
					Call(p.owner, p.method);
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.due <= time && r.frame < frameCount && !r.Step())
					routines.Remove(r);
			Each("LateUpdate");
			GUI.drawn.Clear();
			foreach (MonoBehaviour mb in Scripts())
				if (mb.started && Running(mb)) {
					GUI.matrix = Matrix4x4.identity;
					GUI.color = Color.white;
					Call(mb, "OnGUI");
				}
			GUI.pressed = false;
			Input.pressed = false;
			Input.key = null;
			foreach (KeyValuePair<double, Object> d in destroyQueue.ToArray())
				if (d.Key <= time) {
					destroyQueue.Remove(d);
					DestroyNow(d.Value);
				}
			if (pendingLevel != null)
				LoadNow(pendingLevel.Value);
			loggedLastFrame = loggedThisFrame;
			loggedThisFrame = new HashSet<string>();
		}

		internal static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / frameSeconds); frames > 0; frames--)
				Frame();
		}

		/// <summary>A press at a screen point (from the top left) for one frame: GUI buttons and the mouse get it.</summary>
		internal static void Tap(float x, float y)
		{
			GUI.pressed = Input.pressed = true;
			GUI.pressPoint = new Vector3(x, y, 0);
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			Frame();
		}

		internal static void Key(KeyCode key)
		{
			Input.key = key;
			Frame();
		}

		/// <summary>The game destroys only whole objects, so only those are taken here.</summary>
		static void DestroyNow(Object obj)
		{
			// Unity's Destroy can remove a single component. Here, a queued component reaches this
			// cast and throws InvalidCastException out of Frame.
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			objects.Remove(go);
		}

		static void LoadNow(int index)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.kept && go.transform.parent == null)
					DestroyNow(go);
			invokes.RemoveAll(p => p.owner.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = levels[index].Key;
			levels[index].Value();
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time { get { return (float)Engine.time; } }
	}

	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// This is a settable field so the host can choose the platform. In Unity,
		/// Application.platform is read-only.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> level in Engine.levels)
				if (level.Value.Key == name)
					LoadLevel(level.Key);
		}
		/// <summary>
		/// This only logs a line. In Unity, Quit closes a built player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit (stand-in: the player would close)"); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url + " (stand-in: nothing opened)"); }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static bool pressed;
		internal static KeyCode? key;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
		/// <summary>
		/// Like GetKeyDown, this is true only on the frame the key was sent. Unity's GetKey stays
		/// true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode k) { return key == k; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints are stored, kept in memory for the run and never saved. Unity's PlayerPrefs
		/// also hold floats and strings and keep them between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
		public static int sleepTimeout;
	}
}
