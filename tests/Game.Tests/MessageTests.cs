/*
 * Exercises the game manager's message, talk, tip, sleep, waiting and death panels on level 14.
 * Each test shows a panel, reads its text from the UI, clicks or waits with Engine.Run, and counts
 * callback calls. The second test shows that texts are looked up in the system language when
 * shown. It also shows that a newer talk or timed tip replaces the older one together with its
 * callback. The third follows death from clearing saved positions through the black fade and the
 * scene reset to the talk and game-over screens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MessageTests : GameTest
{
	const string Ui = "Canvas_ui/Root/";
	const string Talk = "Canvas_scene/PanelRoot/talkPanel(Clone)";
	static GameManager Game { get { return GameManager.GetInstance(); } }

	[Fact]
	public void MessagesTalksTipsAndWaitingShowTheirTextsCloseAndCallBack()
	{
		StartLevel(14);
		Game.showMessage("提示", "first");
		// A second message while one is open leaves the first text showing, and a single OK leaves
		// no box at all.
		Game.showMessage("提示", "second");
		Assert.Equal("first", TextAt(Ui + "messageBox(Clone)/root/message"));
		Click(Ui + "messageBox(Clone)/root/ok");
		Assert.Null(GameObject.Find(Ui + "messageBox(Clone)"));

		int called = 0;
		Game.showMessageHaveCB("提示", "go on?", "Go", () => called++);
		Assert.Equal("Go", TextAt(Ui + "messageBoxHaveCB(Clone)/root/ok/Text"));
		Click(Ui + "messageBoxHaveCB(Clone)/root/ok");
		Assert.True(GameObject.Find(Ui + "messageBoxHaveCB(Clone)") == null && called == 1);

		// The callback runs only when the last line of talk 6 is clicked away, not on the first
		// click.
		Game.showTalk(6, () => called++);
		Assert.Equal("He wakes up.", TextAt(Talk + "/root/Text"));
		Click(Talk + "/root/Text");
		Assert.Equal("This room again.", TextAt(Talk + "/root/Text"));
		Assert.Equal(1, called);
		Click(Talk + "/root/Text");
		Assert.True(GameObject.Find(Talk) == null && called == 2);

		Game.showTip(14);
		Assert.Equal("The door is locked.", TextAt(Ui + "tipPanel(Clone)/root/Text"));
		Click(Ui + "tipPanel(Clone)/root/Text");
		Assert.Null(GameObject.Find(Ui + "tipPanel(Clone)"));

		// A two-second tip is still up at 1.9 s and is gone, with its callback run, by 2.1 s.
		Game.showTip(14, 2f, () => called++);
		Engine.Run(1.9f);
		Assert.Equal("The door is locked.", TextAt(Ui + "tipPanel_new(Clone)/root/Text"));
		Engine.Run(0.2f);
		Assert.True(GameObject.Find(Ui + "tipPanel_new(Clone)") == null && called == 3);

		// A sleep panel appears first, then tip 15 after one second.
		Game.showSelep(15, 1f);
		Find(Ui + "sleepPanel(Clone)");
		Engine.Run(1.1f);
		Assert.Equal("Look closer.", TextAt(Ui + "tipPanel(Clone)/root/Text"));

		// With 0 the waiting panel is still up after 2.5 s and stays until closeWaiting.
		Game.showWaiting(0);
		Engine.Run(2.5f);
		Find(Ui + "waiting(Clone)");
		Game.closeWaiting();
		Engine.Run(0.1f);
		Assert.Null(GameObject.Find(Ui + "waiting(Clone)"));
	}

	[Fact]
	public void TextsFollowTheLanguageAndANewTalkOrTimedTipReplacesTheOldOneAndItsCallback()
	{
		Application.systemLanguage = SystemLanguage.ChineseSimplified;
		StartLevel(14);
		string said = "";
		Game.showTalk(6, () => said += "old");
		// Only one talk panel exists, and only the second callback fires.
		Game.showTalk(6, () => said += "new");
		Engine.Run(0.1f);
		Assert.Single(Engine.AllObjects(), o => o.name == "talkPanel(Clone)");
		Assert.Equal("他醒了过来。", TextAt(Talk + "/root/Text"));
		Click(Talk + "/root/Text");
		Click(Talk + "/root/Text");
		Assert.Equal("new", said);
		// Talk 99 has no text, so its callback runs at once.
		Game.showTalk(99, () => said += ",none");
		Assert.Equal("new,none", said);

		Game.showTip(15, 1f, () => said += ",tip1");
		Engine.Run(0.8f);
		// The second timed tip, shown at 0.8 s, replaces the first. Only its callback fires, one
		// second after it was shown.
		Game.showTip(14, 1f, () => said += ",tip2");
		Assert.Equal("门锁着。", TextAt(Ui + "tipPanel_new(Clone)/root/Text"));
		Engine.Run(0.8f);
		Find(Ui + "tipPanel_new(Clone)");
		Engine.Run(0.3f);
		Assert.Equal("new,none,tip2", said);

		Application.systemLanguage = SystemLanguage.Japanese;
		Game.showTip(14);
		Assert.Equal("ドアは閉まっている。", TextAt(Ui + "tipPanel(Clone)/root/Text"));
		// Tip 15 shows English text while the language is Japanese.
		Game.showTip(15);
		Assert.Equal("Look closer.", TextAt(Ui + "tipPanel(Clone)/root/Text"));
		// With 2 the waiting panel closes by itself after two seconds.
		Game.showWaiting(2);
		Engine.Run(2.1f);
		Assert.Null(GameObject.Find(Ui + "waiting(Clone)"));
	}

	[Fact]
	public void DeathClearsPositionsCountsShowsBlackResetsTheSceneThenTalksAndGameOverGoesHome()
	{
		StartLevel(14);
		PlayerPrefs.SetInt("s16Position", 2);
		PlayerPrefs.SetInt("s5Position", 1);
		Game.showDead();
		Engine.Run(0.1f);
		Assert.False(PlayerPrefs.HasKey("s16Position") || PlayerPrefs.HasKey("s5Position"));
		var black = Find(Ui + "deadheiping(Clone)/black").GetComponent<Image>();
		// After about 1.9 s the black is nearly opaque and scene27 is still up. 0.2 s later scene1
		// has replaced it.
		Engine.Run(1.8f);
		Assert.True(black.color.a > 0.9f);
		Find("Canvas_scene/PanelRoot/scene27(Clone)");
		Engine.Run(0.2f);
		Find("Canvas_scene/PanelRoot/scene1(Clone)");
		Assert.Null(GameObject.Find("Canvas_scene/PanelRoot/scene27(Clone)"));
		Assert.Null(GameObject.Find(Talk));
		Engine.Run(2f);
		Assert.Equal("He wakes up.", TextAt(Talk + "/root/Text"));
		Assert.Null(GameObject.Find(Ui + "deadheiping(Clone)"));

		gameSceneManager.instance.showPanel("over");
		Assert.Equal("1001", TextAt("Canvas_scene/PanelRoot/over(Clone)/Text"));
		// gotohome appears between 3.9 and 4.1 s after the panel opens.
		Engine.Run(3.9f);
		Assert.Null(GameObject.Find("Canvas_scene/PanelRoot/over(Clone)/gotohome"));
		Engine.Run(0.2f);
		Click("Canvas_scene/PanelRoot/over(Clone)/gotohome");
		// Going home sets cur_level to 122.
		Assert.Equal(122, GameManager.cur_level);
		Engine.Run(1f);
		Find("Canvas_scene/home");
		Assert.Empty(Engine.Exceptions);
	}
}
