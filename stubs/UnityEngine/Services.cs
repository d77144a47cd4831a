// Stand-in for the game engine's services (UnityEngine): Time, Application, Screen, Input, Debug,
// Resources, PlayerPrefs kept in a file of the data folder, SystemInfo, Camera and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameTime = 1f / 60f;
		public static float time, unscaledTime, deltaTime, unscaledDeltaTime, timeScale = 1f;

		/// <summary>
		/// Every frame advances by exactly 1/60 s here, whatever the real elapsed time, unlike
		/// Unity, which measures it.
		/// </summary>
		internal static void Advance()
		{
			unscaledDeltaTime = FrameTime;
			deltaTime = FrameTime * timeScale;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = unscaledTime = deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
		}
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		/// <summary>
		/// Fixed to Android in this stub; Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string identifier => "com.example.wordgame";
		public static string persistentDataPath => EngineHost.DataFolder;
		public static NetworkReachability internetReachability => EngineHost.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920, sleepTimeout = -2;
		public static float dpi = 420f;
	}

	public enum KeyCode { A, D }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
		public static void LogException(Exception e) => Console.WriteLine(e);
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class AsyncOperation { }

	public static class Resources
	{
		public static Object Load(string path) => EngineHost.prefabs.TryGetValue(path, out Object o) ? o : null;

		public static T Load<T>(string path) where T : Object
		{
			if (Load(path) is T t) return t;
			if (typeof(T) != typeof(TextAsset)) return null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(x => !x.IsDynamic))
			{
				string res = a.GetManifestResourceNames().FirstOrDefault(n => Path.GetFileNameWithoutExtension(n).EndsWith("Resources." + path.Replace('/', '.')));
				if (res == null) continue;
				using StreamReader r = new StreamReader(a.GetManifestResourceStream(res));
				return new TextAsset(r.ReadToEnd()) { name = path } as T;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> prefs;
		static string File => Path.Combine(EngineHost.DataFolder, "playerprefs.json");

		internal static void Load()
		{
			prefs = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, JsonElement>();
		}

		static Dictionary<string, JsonElement> Prefs
		{
			get
			{
				if (prefs == null) Load();
				return prefs;
			}
		}

		static void Set(string key, object value)
		{
			Prefs[key] = JsonSerializer.SerializeToElement(value);
			// Each change is written to the file at once, unlike Unity, which keeps changes in
			// memory until Save or quit.
			Save();
		}

		static bool Get(string key, JsonValueKind kind, out JsonElement e) => Prefs.TryGetValue(key, out e) && e.ValueKind == kind;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int d = 0) => Get(key, JsonValueKind.Number, out JsonElement e) && e.TryGetInt32(out int v) ? v : d;
		public static string GetString(string key, string d = "") => Get(key, JsonValueKind.String, out JsonElement e) ? e.GetString() : d;

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string f = Path.Combine(EngineHost.DataFolder, "device-id");
				if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(f);
			}
		}
	}

	public class Camera : Behaviour
	{
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => Object.FindObjectOfType<Camera>();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int buildIndex) => LoadScene(EngineHost.sceneOrder[buildIndex]);

		public static void LoadScene(string name)
		{
			if (Engine.inFrame) Engine.nextScene = name;
			else Engine.LoadNow(name);
		}
	}
}
