/*
 * Starts the built game as a separate dotnet process, feeds it click, wait, show and quit commands
 * on standard input, and reads the printed object tree. Both runs share one temporary data folder,
 * so the second run sees what the first saved. Dispose removes the folder afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests : IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));
	const string Scene = "Canvas_scene/PanelRoot/scene27(Clone)";

	static string Play(string data, string input)
	{
		var exe = Path.Combine(AppContext.BaseDirectory, "EscapeGame.dll");
		var info = new ProcessStartInfo("dotnet", "\"" + exe + "\" --lang=English --data=\"" + data + "\" --res=\"" + Path.Combine(AppContext.BaseDirectory, "TestResources", "start") + "\" --server=http://127.0.0.1:9")
		{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		using (var p = Process.Start(info))
		{
			// Closing input ends the script. The output is read to the end before the 60 s wait,
			// so a full output pipe cannot stall the process.
			p.StandardInput.Write(input);
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(60000));
			return output;
		}
	}

	[Fact]
	public void StartShowsHomeThenPlaysALevelAndKeepsItsStateAcrossARestart()
	{
		string first = Play(data, "click Canvas_scene/home/root/start_btn\nwait 2\nshow\nclick " + Scene + "/btn_1\n" +
			"click Canvas_scene/PanelRoot/s27_guizi1(Clone)/lock/1\nclick Canvas_scene/PanelRoot/s27_guizi1(Clone)/lock/2\n" +
			"click Canvas_scene/PanelRoot/s27_guizi1(Clone)/lock/2\nclick Canvas_ui/Root/uiPanel/mask/root/Button_home\nwait 2\nshow\nquit\n");
		Assert.Contains("      start_btn", first);
		Assert.Contains("Text \"X20\"", first);
		Assert.Contains("Text \"5\"", first);
		Assert.DoesNotContain("nothing to click", first);
		// Only the tree printed last, after the home button, is checked: home is shown and no
		// scene panels remain.
		string back = first.Substring(first.LastIndexOf("Canvas_scene"));
		Assert.Contains("  home", back);
		Assert.DoesNotContain("PanelRoot", back);

		// The second run starts straight in the close-up saved by the first, so return is
		// clickable without opening the close-up again.
		string second = Play(data, "click Canvas_scene/home/root/start_btn\nwait 2\nclick Canvas_scene/PanelRoot/s27_guizi1(Clone)/return\nshow\nquit\n");
		Assert.DoesNotContain("nothing to click", second);
		Assert.Contains("    gz1", second.Substring(second.LastIndexOf("openGuiziRoot")));
	}

	public void Dispose()
	{
		// A folder that cannot be removed is left in place rather than failing the test.
		try { Directory.Delete(data, true); } catch (IOException) { }
	}
}
