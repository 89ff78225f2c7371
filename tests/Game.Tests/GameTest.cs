using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game on a data folder of its own, with the tests' level content
/// (tests/Game.Tests/Data) searched before the game's Resources.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(output);
		NewProcess();
		Resources.ClearFolders();
		Host.Configure("English", dataFolder, new[] { Path.Combine(AppContext.BaseDirectory, "TestResources") }, "http://127.0.0.1:9");
		GameManager.cur_level = 1;
		GameManager.cur_scene = 1;
		GameManager.AHOW_IN_AD = false;
		GameManager.storeInitOk = false;
	}

	/// <summary>The game started again on the same data folder: every object gone, saves reloaded.</summary>
	protected void Restart()
	{
		NewProcess();
		Application.persistentDataPath = dataFolder;
	}

	/// <summary>What a new process starts without: objects, tasks and the static tables the game fills.</summary>
	static void NewProcess()
	{
		Engine.Reset();
		((System.Collections.IDictionary)typeof(mTask).GetField("tasks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		PayManager.productPrice.Clear();
		PayManager.productBoby.Clear();
		PayManager.GoldS.Clear();
		readItemData.langhuageDire.Clear();
		otherInfo.langhuageDire.Clear();
		GameTIshi.langhuageDire.Clear();
		foreach (var f in new[] { "cur_page", "maxPag" })
			typeof(helpPanel).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
	}

	/// <summary>Starts the game scene of the given level, as the home screen's start does.</summary>
	protected void StartLevel(int level)
	{
		GameManager.cur_level = level;
		GameManager.GetInstance().SetCurLevel(level);
		Host.BuildScene("game");
		Engine.Run(0.2f);
	}

	protected static GameObject Find(string path)
	{
		var go = GameObject.Find(path);
		Assert.True(go != null, "no active object at " + path);
		return go;
	}

	protected static void Click(string path) { Assert.True(Engine.Click(Find(path)), "click on " + path + " reached nothing"); Engine.Run(0.1f); }

	protected static string TextAt(string path) { return Find(path).GetComponent<UnityEngine.UI.Text>().text; }

	public void Dispose()
	{
		var thrown = Engine.Exceptions.ToArray();
		Engine.Reset();
		Console.SetOut(console);
		try { Directory.Delete(dataFolder, true); } catch (IOException) { }
		Assert.True(thrown.Length == 0, "the game threw: " + string.Join("\n", (object[])thrown));
	}
}
