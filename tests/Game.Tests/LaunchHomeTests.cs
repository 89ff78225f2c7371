/*
 * Covers launch and the home screen. A local python http.server hands out the ad switch file, and
 * the tests tick the engine in real time until the game has read it. They then check the stored
 * variant draws, the payment setup, the home screen's coins, intro and first-pay panels, its
 * music, each home button's panel or link, and the start button. Restart separates runs, and the
 * draws and the paid first offer are expected to survive it through PlayerPrefs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Launch, home screen and its buttons and the shop panel's close button.</summary>
public class LaunchHomeTests : GameTest
{
	const string Home = "Canvas_scene/home";

	/// <summary>The config server: python's static file server on a free port of 127.0.0.1.</summary>
	sealed class ConfigServer : IDisposable
	{
		readonly Process process;
		/// <summary>
		/// Each server gets a fresh temporary directory, which Dispose deletes again.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "cfg-" + Guid.NewGuid().ToString("N"));
		public readonly string Url;

		public ConfigServer(string adSwitch)
		{
			Directory.CreateDirectory(Path.Combine(dir, "android_google_1"));
			// The switch value goes into KAIGUAN_625.txt under android_google_1, the directory the
			// test points MoreGameURL at.
			File.WriteAllText(Path.Combine(dir, "android_google_1", "KAIGUAN_625.txt"), adSwitch);
			// A listener bound to port 0 makes the system choose a free port. It is stopped again
			// so python can bind that same port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			process = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory {dir}")
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			Url = $"http://127.0.0.1:{port}/";
			// Tries to connect up to 200 times, 25 ms apart, about five seconds in all, and throws
			// if the server never accepts.
			for (int i = 0; i < 200; i++)
			{
				try { using (new TcpClient("127.0.0.1", port)) return; } catch (SocketException) { Thread.Sleep(25); }
			}
			throw new InvalidOperationException("config server did not start");
		}

		public void Dispose()
		{
			// The python process is killed, and the test waits for it to exit before removing the
			// served directory recursively.
			process.Kill();
			process.WaitForExit();
			Directory.Delete(dir, true);
		}
	}

	/// <summary>Frames until the condition holds (a real HTTP request runs beside them).</summary>
	static void RunUntil(Func<bool> done)
	{
		// Ticks the engine every 5 ms of wall time for at most 10 seconds, because the HTTP reply
		// comes in real time. The final assertion fails the test if the condition never held.
		for (var end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(5)) Engine.Tick();
		Assert.True(done());
	}

	static GameObject At(string path) { return GameObject.Find(path); }

	[Fact]
	public void LaunchDrawsVariantsOnceReadsTheAdSwitchAndSetsUpPayment()
	{
		using (var server = new ConfigServer("2"))
		{
			GameManager.MoreGameURL = server.Url + "android_google_1/";
			GameManager.GetInstance();
			RunUntil(() => GameManager.AHOW_IN_AD);
		}
		int drawn = PlayerPrefs.GetInt("rundom_numb", -1), drawn1 = PlayerPrefs.GetInt("rundom_numb_1", -1);
		// InRange is inclusive, so the first draw lies in 0 to 3 and the second in 0 to 4.
		Assert.InRange(drawn, 0, 3);
		Assert.InRange(drawn1, 0, 4);
		Assert.True(GameManager.storeInitOk);
		Assert.Equal(1, PlayerPrefs.GetInt("hasInit"));
		Assert.IsType<ZFB_WXPay>(GameManager.payManager.paybase);
		Assert.Same(GameManager.payManager.paybase.gameObject, WX_ZFB_PayManager.GetInstance().payObject);
		Assert.Equal("OnBuy", WX_ZFB_PayManager.GetInstance().successMethod);
		Assert.Equal("1 元", GameManager.payManager.GetPrice(PayManager.ADS));
		// Four more launches must find the same stored draws, so each draw happens only once.
		for (int i = 0; i < 4; i++)
		{
			Restart();
			GameManager.GetInstance();
			Engine.Tick();
			Assert.Equal(drawn, PlayerPrefs.GetInt("rundom_numb"));
			Assert.Equal(drawn1, PlayerPrefs.GetInt("rundom_numb_1"));
		}
	}

	[Fact]
	public void LaunchWithTheConfigServerDownPrintsTheErrorAndLeavesAdsOff()
	{
		GameManager.GetInstance();
		RunUntil(() => output.ToString().Contains("(127.0.0.1:9)"));
		Assert.False(GameManager.AHOW_IN_AD);
		Assert.True(GameManager.storeInitOk);
	}

	[Fact]
	public void HomeScreenShowsCoinsIntroEnglishRestoreAndMusicThenTheFirstPayOffer()
	{
		Host.Start();
		Assert.Equal("20", TextAt(Home + "/root/Gold/Text"));
		Find(Home + "/FristEnterPanel(Clone)");
		Assert.Null(At(Home + "/FirstPayPanel(Clone)"));
		Assert.Equal("Restore purchase", TextAt(Home + "/root/reBuy_btn/Text"));
		var music = audioManager.GetInstance().GetComponents<AudioSource>()[0];
		// The music is not yet playing at 0.9 s, but it is by 1.1 s.
		Engine.Run(0.9f);
		Assert.False(music.isPlaying);
		Engine.Run(0.2f);
		Assert.True(music.isPlaying);
		Assert.Equal("mainMusic", music.clip.name);

		// On the second launch the intro is gone and the first-pay offer takes its place.
		Restart();
		Host.Start();
		Assert.Null(At(Home + "/FristEnterPanel(Clone)"));
		Find(Home + "/FirstPayPanel(Clone)");
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PaidFirstOfferIsNotOfferedAgainAndAChineseSystemKeepsItsRestoreLabel()
	{
		Host.Start();
		Engine.Tick();
		// The player pays the first-pay offer: the SDK reports success to the method the game registered.
		var sdk = WX_ZFB_PayManager.GetInstance();
		// Paying the first offer raises the coins from 20 to 35.
		sdk.payObject.SendMessage(sdk.successMethod, PayManager.FRISTPAY);
		Assert.Equal("35", TextAt(Home + "/root/Gold/Text"));

		Restart();
		Application.systemLanguage = SystemLanguage.ChineseSimplified;
		Host.Start();
		Assert.Null(At(Home + "/FristEnterPanel(Clone)"));
		Assert.Null(At(Home + "/FirstPayPanel(Clone)"));
		Assert.Equal("恢复购买", TextAt(Home + "/root/reBuy_btn/Text"));
		Assert.Equal("35", TextAt(Home + "/root/Gold/Text"));
	}

	[Fact]
	public void HomeButtonsOpenTheirPanelsAddressesPaymentAndLevelOne()
	{
		Host.Start();
		foreach (var (button, panel) in new[] { ("voice_btn", "voicePanel"), ("about_btn", "aboutPanel"), ("Store_btn", "shopPanel"),
			("Gold/add", "shopPanel"), ("sport_btn", "DSPanel"), ("reData_btn", "reData"), ("share_btn", "sharePanel"), ("jihuoma_btn", "jihuomaPanel") })
		{
			Click(Home + "/root/" + button);
			// Destroy takes effect at the end of the frame, so a frame is ticked before the next
			// button and no panel of that name remains.
			UnityEngine.Object.Destroy(Find(Home + "/" + panel + "(Clone)"));
			Engine.Tick();
		}
		foreach (var button in new[] { "dianZan_btn", "wb_btn", "feaceBook_btn", "more_btn" }) Click(Home + "/root/" + button);
		// The link buttons only print OpenURL lines to the captured output, and those lines are
		// checked here.
		foreach (var url in new[] { "https://www.3839.com/a/94703.htm", "http://weibo.com/examplestudio", "https://www.facebook.com/examplestudio/", "http://www.studio.example" })
			Assert.Contains("OpenURL: " + url + "\n", output.ToString());
		Click(Home + "/root/removeAd_btn");
		Assert.StartsWith(PayManager.ADS, TextAt("Canvas_ui/Root/WX_ZFB_payPanel(Clone)/root/info"));
		Click(Home + "/root/reBuy_btn");
		Assert.Empty(Engine.Exceptions);

		// Starting sets level 1. After a second of loading, its scene panel is scene27.
		Click(Home + "/root/start_btn");
		Assert.Equal(1, GameManager.GetInstance().GetCurLevel());
		Find("loadingText");
		Engine.Run(1f);
		Find("Canvas_scene/PanelRoot/scene27(Clone)");

		Restart();
		// Once the game is marked passed, start opens reStartGame and loads nothing.
		GameManager.GetInstance().SetIsPassOver();
		Host.Start();
		Click(Home + "/root/start_btn");
		Find(Home + "/reStartGame(Clone)");
		Assert.Null(At("loadingText"));
	}

	[Fact]
	public void ShopPanelClosesFromItsCloseButton()
	{
		Host.Start();
		Click(Home + "/root/Store_btn");
		Click(Home + "/shopPanel(Clone)/root/close");
		// The panel is gone only after 0.4 s of frames have run.
		Engine.Run(0.4f);
		Assert.Null(At(Home + "/shopPanel(Clone)"));
	}
}
