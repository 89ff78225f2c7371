/*
 * Serves a more-games list and one icon from python's http.server on a local port and points
 * MoreGameURL at it. It then checks that DownLoadConfig answers through its callback and fills the
 * manager's URL and icon tables. The engine is ticked in real time until the callback runs. A
 * server that is down makes the call report false without stopping a later call from succeeding.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class MoreGameTests : GameTest
{
	/// <summary>The config server: python's http.server on a free local port, serving android_google_1/.</summary>
	sealed class ConfigServer : IDisposable
	{
		readonly Process process;
		readonly string dir = Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid().ToString("N"));

		public ConfigServer()
		{
			var games = Directory.CreateDirectory(Path.Combine(dir, "android_google_1")).FullName;
			// Three lines: one full entry, one whose last field is 625, and one with no
			// separators. Only the first is expected in the list.
			File.WriteAllText(Path.Combine(games, "config.txt"), "http://games.example/a|101|9001\r\nhttp://games.example/self|102|625\r\nno fields\r\n");
			// The icon for id 101 is a PNG copied from the test resources.
			File.WriteAllBytes(Path.Combine(games, "101.PNG"), File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "TestResources/help/14/1.png")));
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			process = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory {dir}") { RedirectStandardError = true, RedirectStandardOutput = true });
			// Both redirected streams are read asynchronously so the child process cannot stall on
			// a full pipe.
			process.BeginErrorReadLine();
			process.BeginOutputReadLine();
			// Waits up to 10 s for the port to accept a connection, then goes on whether or not it
			// did.
			for (var sw = Stopwatch.StartNew(); sw.Elapsed.TotalSeconds < 10; System.Threading.Thread.Sleep(50))
				try { using (new TcpClient("127.0.0.1", port)) break; } catch (SocketException) { }
			GameManager.MoreGameURL = $"http://127.0.0.1:{port}/android_google_1/";
		}

		public void Dispose()
		{
			process.Kill();
			process.WaitForExit();
			Directory.Delete(dir, true);
		}
	}

	/// <summary>Frames until the download tells its callback (real time passes for the HTTP replies).</summary>
	static bool? Download()
	{
		bool? told = null;
		MoreGameManager.GetInstance().DownLoadConfig(ok => told = ok);
		// A null after 10 s means the callback never ran, and the callers' asserts then fail.
		for (var sw = Stopwatch.StartNew(); told == null && sw.Elapsed.TotalSeconds < 10; System.Threading.Thread.Sleep(5)) Engine.Tick();
		return told;
	}

	[Fact]
	public void ListIsReadFromTheConfigServerWithoutThisGameAndIconsAreFetched()
	{
		using (new ConfigServer())
		{
			Assert.True(Download());
			var more = MoreGameManager.GetInstance();
			Assert.Equal("101", Assert.Single(more.urlList.Keys));
			Assert.Equal("http://games.example/a", more.urlList["101"]);
			Assert.Equal(101, Assert.Single(more.iconInfo.Keys));
			Assert.Equal(1, more.iconInfo[101].texture.width);
		}
		// After the server has stopped, a further call still reports true.
		Assert.True(Download());
	}

	[Fact]
	public void AServerThatIsDownTellsFalseAndALaterCallTriesAgain()
	{
		Assert.False(Download());
		Assert.Empty(MoreGameManager.GetInstance().urlList);
		using (new ConfigServer())
			Assert.True(Download());
	}
}
