// Stand-in for the engine's services: Time, Input, Screen, Application (scene loading, URLs, quit), Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Advance(float dt)
		{
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset() { time = 0; deltaTime = 0; realtimeSinceStartup = 0; timeScale = 1; }
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow }

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool mouseDown;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysLastFrame = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
		static bool mouseNow;

		internal static void BeginFrame()
		{
			keysLastFrame = keysNow;
			keysNow = new HashSet<KeyCode>(keys);
			mouseNow = mouseDown;
		}

		internal static void Reset() { mouse = Vector3.zero; mouseDown = false; mouseNow = false; keys.Clear(); keysNow.Clear(); keysLastFrame.Clear(); }

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 can read true here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseNow; }
		public static bool GetKey(KeyCode key) { return keysNow.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keysNow.Contains(key) && keysLastFrame.Contains(key); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// A host may set width and height here; in Unity both are read-only.
		/// </summary>
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		internal static void Reset() { width = 1024; height = 768; orientation = ScreenOrientation.LandscapeLeft; sleepTimeout = SleepTimeout.SystemSetting; }
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal int frame;
		internal bool done;
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1 : Player.frameCount > frame ? 0.9f : 0; } }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static readonly List<string> openedURLs = new List<string>();

		internal static void Reset() { targetFrameRate = -1; loadedLevel = -1; loadedLevelName = ""; openedURLs.Clear(); }

		public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < Player.scenes.Count ? Player.scenes[index].Key : "#" + index); }

		public static void LoadLevel(string name) { if (Player.Known(name)) Player.pendingScene = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name, frame = Player.frameCount };
			if (Player.Known(name)) Player.pendingAsync = op;
			return op;
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("[url] " + url);
		}

		public static void Quit()
		{
			foreach (MonoBehaviour s in Player.ActiveScripts()) Player.Call(s, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			Player.hasQuit = true;
			Debug.Log("[quit]");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message?.ToString() ?? "Null";
			Player.log.Add(line);
			Console.WriteLine(line);
		}

		public static void LogError(object message)
		{
			Player.errors.Add(message?.ToString());
			Log("[error] " + message);
		}

		public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
	}

	// Kept in memory and written by Save to one file, read back when first used.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != "" ? p : "playerprefs.txt"; } }

		static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				return store;
			}
		}

		internal static void Reset() { store = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data.strings.Remove(key); Data.ints[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Data.ints.Remove(key); Data.strings[key] = value; }
		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static void DeleteAll() { Data.ints.Clear(); Data.strings.Clear(); }
		public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(Data)); }
	}
}
