// Stand-in for the Unity engine (UnityEngine): Application, PlayerPrefs kept in a file, WWW as a
// real HTTP GET, JsonUtility, and the SceneManagement/Audio namespaces the game imports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Application, PlayerPrefs and WWW let the game run without Unity: a scene load only records
	/// the name for the host to build later, prefs live in a JSON file, and WWW makes a real
	/// request through one shared HttpClient.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Only ever 0 or 1, with none of the in-between values Unity reports while a scene loads.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public static class Application
	{
		static string dataPath = Environment.GetEnvironmentVariable("GAME_DATA")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "escape-game");
		internal static string pendingScene;
		internal static AsyncOperation loadingOp;

		/// <summary>
		/// Always LinuxPlayer, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// Settable here, unlike Unity, where this, internetReachability and version are read-only.
		/// </summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get; set; } = "1.0";
		public static string loadedLevelName { get; private set; } = "";

		/// <summary>The folder for saved data; changing it reloads PlayerPrefs from there.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; PlayerPrefs.Reload(); }
		}

		/// <summary>Host hook (not Unity API): builds the scene of that name after a load.</summary>
		public static Action<string> sceneLoader;

		/// <summary>
		/// Only prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// Only prints, where Unity ends the player.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); }

		/// <summary>At the end of the frame the scene's objects are destroyed, except those kept
		/// with DontDestroyOnLoad, and the host is asked to build the named scene.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			pendingScene = name;
			loadedLevelName = name;
			return loadingOp = new AsyncOperation();
		}
	}

	/// <summary>Kept in a JSON file under Application.persistentDataPath, written on each change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, JsonElement> Values()
		{
			if (values == null)
				values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
			return values;
		}
		internal static void Reload() { values = null; }
		static void Set(string key, object v) { Values()[key] = JsonSerializer.SerializeToElement(v); Save(); }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Values())); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return Values().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value + 0.0); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values().Remove(key)) Save(); }
		public static void DeleteAll() { Values().Clear(); Save(); }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	/// <summary>A real HTTP GET, waited for with yield return.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		volatile bool done;
		public string url { get; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			client.GetAsync(url).ContinueWith(t =>
			{
				try
				{
					var resp = t.Result;
					bytes = resp.Content.ReadAsByteArrayAsync().Result;
					if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
				catch (Exception e) { error = (e.InnerException ?? e).Message; }
				done = true;
			});
		}
		public bool isDone { get { return done; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string name) { return Application.LoadLevelAsync(name); }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}
