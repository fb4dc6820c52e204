// Stand-in for the Unity engine: Debug, Application, PlayerPrefs, Screen and Input. Logs go to
// standard output; PlayerPrefs are kept in a file under the folder the start program sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static partial class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.Out.WriteLine("Exception: " + e); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }

	public static partial class Application
	{
		static string _root = Path.Combine(Path.GetTempPath(), "unityplayer");

		/// <summary>The folder under which the player keeps its data, set by the start program.</summary>
		public static string root { get { return _root; } set { _root = value; Directory.CreateDirectory(value); PlayerPrefs.Load(); } }
		public static string dataPath { get { return Path.Combine(_root, "Data"); } }
		public static string persistentDataPath { get { string p = Path.Combine(_root, "Persistent"); Directory.CreateDirectory(p); return p; } }
		public static string temporaryCachePath { get { string p = Path.Combine(_root, "Cache"); Directory.CreateDirectory(p); return p; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }
		public static string version { get { return "1.0"; } }
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		public static bool quitting { get; private set; }
		public static readonly List<string> openedUrls = new List<string>();

		public static void Quit() { quitting = true; }
		public static void OpenURL(string url) { openedUrls.Add(url); }
		public static void LoadLevel(string name) { loadedLevelName = name; }
		public static void LoadLevel(int index) { loadedLevel = index; }
	}

	public static partial class PlayerPrefs
	{
		static Dictionary<string, string> _values = new Dictionary<string, string>();
		static string File { get { return Path.Combine(Application.root, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			_values = new Dictionary<string, string>();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) _values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
			}
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.root);
			System.IO.File.WriteAllLines(File, _values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}
		static void Set(string key, string value) { _values[key] = value; Save(); }
		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (_values.Remove(key)) Save(); }
		public static void DeleteAll() { _values.Clear(); Save(); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return _values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int i; return _values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v; float f; return _values.TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue; }
	}

	public static partial class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public partial struct Resolution { public int width, height, refreshRate; }

	public static partial class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static int sleepTimeout { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static float dpi { get { return 160f; } }
	}

	public static partial class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return 0; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == _releaseFrame; }
		static int _releaseFrame = -1;
		/// <summary>The player lifts a finger at this screen point: the next frame sees the release.</summary>
		public static void Release(Vector3 screenPoint) { mousePosition = screenPoint; _releaseFrame = Time.frameCount + 1; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, KeypadEnter = 271, Space = 32, Home = 278, Menu = 319 }
}
