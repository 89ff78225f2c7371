/*
 * Checks the home sound panel, the rating and update panels, the timed update notice and the saved
 * event log. It drives them by clicks, slides and timed runs, and reads texts, volumes and the
 * console output the test captures.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
	const string Voice = "Canvas_scene/home/voicePanel(Clone)";

	/// <summary>Music and effect sliders, then the volumes of the music and effect sources, in percent.</summary>
	static string Volumes()
	{
		var sources = audioManager.GetInstance().GetComponents<AudioSource>();
		// The cast to int truncates, so a value of 0.25 prints as 25. The first two sources are
		// read as music, then effects.
		return string.Join(" ", new[] { Find(Voice + "/root/mainVoice").GetComponent<Slider>().value, Find(Voice + "/root/effectVoice").GetComponent<Slider>().value,
			sources[0].volume, sources[1].volume }.Select(v => (int)(v * 100)));
	}

	static void OpenVoice()
	{
		Host.BuildScene("home");
		Engine.Run(0.1f);
		Click("Canvas_scene/home/root/voice_btn");
	}

	[Fact]
	public void SoundSlidersShowAndSetMusicAndEffectVolumesKeptAcrossARestart()
	{
		OpenVoice();
		// Everything starts at full volume. Each slider moves its own source, and the values come
		// back after a restart.
		Assert.Equal("100 100 100 100", Volumes());
		Engine.Slide(Find(Voice + "/root/mainVoice"), 0.25f);
		Engine.Slide(Find(Voice + "/root/effectVoice"), 0.5f);
		Assert.Equal("25 50 25 50", Volumes());
		Click(Voice + "/root/close");
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find(Voice));
		Restart();
		OpenVoice();
		Assert.Equal("25 50 25 50", Volumes());
	}

	[Fact]
	public void RatingOpensItsAddressUpdateShowsVersionsAndOpensTheDownloadNoticeGoesAfter3s()
	{
		StartLevel(14);
		// On level 14, openDoor brings up the rating panel about 0.6 s later.
		PanelManager.GetInstance().GetPanel("scene27").GetComponent<scenePanel_common>().openDoor();
		Engine.Run(0.6f);
		const string PJ = "Canvas_scene/PanelRoot/PJPanel(Clone)";
		Assert.Equal("Has been rated please ignore", TextAt(PJ + "/bg/text2"));
		Assert.Equal("Evaluation", TextAt(PJ + "/bg/goto/Text"));
		Click(PJ + "/bg/goto");
		Assert.Null(GameObject.Find(PJ));
		// An opened address is seen as an OpenURL line in the captured output.
		Assert.Contains("OpenURL: https://www.3839.com/a/94703.htm", output.ToString());

		var sdk = WX_ZFB_PayManager.GetInstance();
		sdk.NewVersion = "1.1";
		// The address is set with a leading space and a trailing newline, but the logged line has
		// no space before it.
		sdk.updataURL = " http://127.0.0.1:9/kbyl.apk\n";
		const string Up = "Canvas_ui/Root/upDataPanel(Clone)";
		PanelManager.GetInstance().LoadOther("game14/upDataPanel", Find("Canvas_ui/Root").transform);
		// The message joins the current version, 1.0, with NewVersion.
		Assert.Equal("当前版本：1.0-->最新版本：1.1", TextAt(Up + "/root/message"));
		Click(Up + "/root/ok");
		Assert.Contains("OpenURL: http://127.0.0.1:9/kbyl.apk\n", output.ToString());
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find(Up));

		GameManager.GetInstance().showUpdataSJ();
		// The notice is up at 2.9 s and gone by 3.1 s.
		Engine.Run(2.9f);
		Find("Canvas_ui/Root/UpdataSJ(Clone)");
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("Canvas_ui/Root/UpdataSJ(Clone)"));
	}

	[Fact]
	public void RefusingOrClosingOpensNoAddressAndTheEventLogIsClearedWhole()
	{
		StartLevel(14);
		var root = Find("Canvas_ui/Root").transform;
		PanelManager.GetInstance().LoadOther("Prefabs/public/PJPanel", root);
		Engine.Run(0.1f);
		// Refusing the rating and answering no to the update both close their panels without
		// writing any OpenURL line.
		Click("Canvas_ui/Root/PJPanel(Clone)/bg/jujue");
		PanelManager.GetInstance().LoadOther("game14/upDataPanel", root);
		Click("Canvas_ui/Root/upDataPanel(Clone)/root/no");
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("Canvas_ui/Root/PJPanel(Clone)"));
		Assert.Null(GameObject.Find("Canvas_ui/Root/upDataPanel(Clone)"));
		Assert.DoesNotContain("OpenURL", output.ToString());

		var game = GameManager.GetInstance();
		game.deleAllEvent();
		// All events are kept under one preference, allEvent. A set event survives Restart, an
		// unset one reads false, and deleAllEvent removes the key itself.
		game.setEventIsOk("p1_5_指纹");
		game.setEventIsOk("p4_5_血液");
		Assert.True(game.GetEventIsOk("p1_5_指纹") && game.GetEventIsOk("p4_5_血液"));
		Assert.False(game.GetEventIsOk("p6_4_血液"));
		Restart();
		game = GameManager.GetInstance();
		Assert.True(game.GetEventIsOk("p4_5_血液"));
		game.deleAllEvent();
		Assert.False(game.GetEventIsOk("p1_5_指纹") || game.GetEventIsOk("p4_5_血液"));
		Assert.False(PlayerPrefs.HasKey("allEvent"));
	}
}
