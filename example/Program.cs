// The start: plays the host's part (what Unity and the scenes do). It builds the scene objects
// the game's scripts look up, answers scene loads, runs frames and passes the player's input on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>Settings: language, data folder, extra Resources folders, config server address.</summary>
	public static void Configure(string language, string dataFolder, string[] resourceFolders, string server)
	{
		if (!string.IsNullOrEmpty(language)) Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language, true);
		if (!string.IsNullOrEmpty(dataFolder)) Application.persistentDataPath = Path.GetFullPath(dataFolder);
		Resources.AddFolder(Path.Combine(AppContext.BaseDirectory, "HostResources"));
		foreach (var dir in resourceFolders ?? new string[0]) Resources.AddFolder(Path.GetFullPath(dir));
		// The code names an outside config server; the setting points it at this machine.
		var baseUri = new Uri(server ?? "http://127.0.0.1:8765");
		GameManager.MoreGameURL = new Uri(baseUri, new Uri(GameManager.MoreGameURL).AbsolutePath).ToString();
		GameManager.updataURL = new Uri(baseUri, new Uri(GameManager.updataURL).AbsolutePath).ToString();
		Application.sceneLoader = BuildScene;
	}

	/// <summary>Starts on the home scene, as the game's first scene does.</summary>
	public static void Start()
	{
		BuildScene("home");
		GameManager.GetInstance();
		Engine.Tick();
	}

	/// <summary>Builds the named scene's objects as top-level objects. The loading scenes stand
	/// in for the real one: after a moment they go home when cur_level is 122, else to the game.</summary>
	public static void BuildScene(string name)
	{
		var holder = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/" + name));
		foreach (Transform child in holder.transform) child.SetParent(null, false);
		UnityEngine.Object.DestroyImmediate(holder);
		if (name == "loading" || name == "Passloading")
			new GameObject("loader").AddComponent<SceneLoader>();
	}

	class SceneLoader : MonoBehaviour
	{
		void Start() { Invoke("Next", 1f); }
		void Next() { Application.LoadLevelAsync(GameManager.cur_level == 122 ? "home" : "game"); }
	}

	/// <summary>Active objects and their texts, one a line, indented by depth.</summary>
	public static string Screen()
	{
		var sb = new System.Text.StringBuilder();
		foreach (var go in Engine.AllObjects().Where(g => g.activeInHierarchy))
		{
			var text = go.GetComponent<Text>();
			var field = go.GetComponent<InputField>();
			int depth = 0;
			for (var t = go.transform.parent; t != null; t = t.parent) depth++;
			sb.Append(new string(' ', depth * 2)).Append(go.name);
			if (text != null && text.text != "") sb.Append(" \"").Append(text.text).Append('"');
			if (field != null) sb.Append(" [").Append(field.text).Append(']');
			sb.AppendLine();
		}
		return sb.ToString();
	}

	/// <summary>One line of player input; false on quit.</summary>
	public static bool Input(string line)
	{
		var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		switch (words[0])
		{
			case "quit": return false;
			case "show": Console.Write(Screen()); return true;
			case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); return true;
			case "click":
				if (target == null || !Engine.Click(target)) Console.WriteLine("nothing to click at " + words.ElementAtOrDefault(1));
				break;
			case "type":
				if (target?.GetComponent<InputField>() == null) { Console.WriteLine("no input field at " + words.ElementAtOrDefault(1)); return true; }
				if (!Engine.TypeText(target, words.Length > 2 ? words[2] : "")) Console.WriteLine("nothing to type at " + words[1]);
				break;
			case "slide":
				if (target?.GetComponent<Slider>() == null) { Console.WriteLine("no slider at " + words.ElementAtOrDefault(1)); return true; }
				Engine.Slide(target, float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
				break;
			default:
				Console.WriteLine("commands: click PATH | type PATH TEXT | slide PATH VALUE | wait SECONDS | show | quit");
				return true;
		}
		Engine.Run(0.5f);
		return true;
	}
}

public static class Program
{
	static string Arg(string[] args, string name, string env)
	{
		var hit = args.FirstOrDefault(a => a.StartsWith("--" + name + "="));
		return hit != null ? hit.Substring(name.Length + 3) : Environment.GetEnvironmentVariable(env);
	}

	public static int Main(string[] args)
	{
		var res = Arg(args, "res", "GAME_RES");
		Host.Configure(Arg(args, "lang", "GAME_LANG"), Arg(args, "data", "GAME_DATA"),
			string.IsNullOrEmpty(res) ? null : res.Split(Path.PathSeparator), Arg(args, "server", "GAME_SERVER"));
		Host.Start();
		Engine.Run(1.5f);
		Console.Write(Host.Screen());
		string line;
		while ((line = Console.ReadLine()) != null && Host.Input(line)) { }
		return 0;
	}
}
