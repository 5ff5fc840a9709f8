// Engine stand-in (not Unity): Time, Debug, Application, PlayerPrefs, Resources, Screen and Input as plain state.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		static float s_time, s_deltaTime;
		static int s_frameCount;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_deltaTime; } }
		public static int frameCount { get { return s_frameCount; } }
		public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

		internal static void Advance()
		{
			s_frameCount++;
			s_deltaTime = PlayerLoop.frameTime * timeScale;
			s_time += s_deltaTime;
		}

		internal static void Reset()
		{
			s_time = s_deltaTime = 0f;
			s_frameCount = 0;
			timeScale = 1f;
		}
	}

	public static class Debug
	{
		static void Write(string kind, object message)
		{
			Console.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		/// <summary>
		/// The context argument is ignored and each message only goes to the console, unlike Unity,
		/// where the context object is linked to the log entry in the Editor.
		/// </summary>
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }
	}

	public static class Application
	{
		internal static string s_loadedLevelName = "";
		public static readonly List<string> openedURLs = new List<string>();
		public static bool runInBackground;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
		public static bool quitRequested;

		public static RuntimePlatform platform { get { return PlayerLoop.platform; } }
		public static string dataPath { get { return PlayerLoop.dataPath; } }
		/// <summary>
		/// Unity returns a per-user platform folder; here it is a "persistent" folder under
		/// dataPath, created on each read.
		/// </summary>
		public static string persistentDataPath { get { return Folder("persistent"); } }
		public static string streamingAssetsPath { get { return Path.Combine(PlayerLoop.dataPath, "StreamingAssets"); } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }

		static string Folder(string name)
		{
			string p = Path.Combine(PlayerLoop.dataPath, name);
			Directory.CreateDirectory(p);
			return p;
		}

		public static void LoadLevel(string name) { PlayerLoop.LoadLevel(name); }
		public static void LoadLevel(int index) { PlayerLoop.LoadLevel(PlayerLoop.SceneName(index)); }

		/// <summary>
		/// Unity closes the player; here it only sets quitRequested and logs.
		/// </summary>
		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("Application.Quit");
		}

		/// <summary>
		/// Unity opens the address in the system browser; here it is only recorded in openedURLs
		/// and logged.
		/// </summary>
		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string s_file;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (s_values == null || file != s_file)
				{
					s_file = file;
					s_values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return s_values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int r; string v; return Values.TryGetValue(key, out v) && int.TryParse(v, out r) ? r : defaultValue; }
		/// <summary>
		/// Unity keeps set values in memory until Save or quit; here each SetString and SetInt
		/// rewrites the whole file at once.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values)
				lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(s_file, lines);
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
			{
				string folder = Path.Combine(PlayerLoop.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
				if (Directory.Exists(folder))
					foreach (string file in Directory.GetFiles(folder, name + ".*"))
						if (Path.GetFileNameWithoutExtension(file) == name)
							return new TextAsset(File.ReadAllBytes(file)) { name = name };
				if (systemTypeInstance == typeof(TextAsset))
					return null; // a missing text is missing: callers test it for null (a blank one would not parse)
			}
			// Unity returns null when nothing is found at the path; here any type other than
			// Object or TextAsset gets PlayerLoop.Placeholder without looking for a file.
			return PlayerLoop.Placeholder(name, systemTypeInstance);
		}

		static Font s_builtinFont;

		// every object of the type in the scene, active or not, and the loaded assets (the built-in font among them)
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject root in PlayerLoop.roots.ToArray())
				foreach (Component c in root.GetComponentsInChildren(typeof(Component), true))
				{
					if (type.IsInstanceOfType(c))
						list.Add(c);
					else if (type == typeof(GameObject) && c is Transform)
						list.Add(c.gameObject);
				}
			if (s_builtinFont == null)
				s_builtinFont = new Font { name = "Arial" };
			if (type.IsInstanceOfType(s_builtinFont))
				list.Add(s_builtinFont);
			foreach (Object o in PlayerLoop.assets)
				if (type.IsInstanceOfType(o) && o)
					list.Add(o);
			return list.ToArray();
		}

		/// <summary>
		/// Empty here; in Unity it frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		/// <summary>
		/// Returns an operation that is already done; Unity unloads in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values that a host may set, unlike Unity, where they report the actual display.
		/// </summary>
		public static int width = 1136;
		public static int height = 640;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool lockCursor;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
		PageUp = 280, PageDown = 281, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290,
		F10 = 291, F11 = 292, F12 = 293, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	// plain input state: a host or a test sets it, nothing is read from a device
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static readonly bool[] mouseButtons = new bool[3];
		public static readonly bool[] mouseButtonsDown = new bool[3];
		public static readonly bool[] mouseButtonsUp = new bool[3];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseButtonsDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseButtonsUp[button]; }
		/// <summary>
		/// An axis name that is not in axes gives 0 here, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
	}
}
