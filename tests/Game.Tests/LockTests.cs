// Cabinet close-ups of test level 12 (TestResources/game12): completion steps, skip button, and the code, wheel, keypad, picture and ordered-press locks.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts level 12 and taps one of scene 27's buttons to open a cabinet close-up, then
/// works its lock. Over reads the stored state: -1 while a cabinet is shut, 1 once it is open.
/// </summary>
public class LockTests : GameTest
{
	const string Root = "Canvas_scene/PanelRoot/";
	const string Scene = Root + "scene27(Clone)";

	/// <summary>
	/// Path of cabinet n's close-up panel, with a trailing slash so child names can be appended.
	/// </summary>
	static string Cab(int n) { return Root + "s27_guizi" + n + "(Clone)/"; }
	static int Over(int n) { return SQLManager.GetInstance().GetOverGuiZi(12, 27, n); }
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	/// <summary>
	/// True while the item's name is in the item bar's list.
	/// </summary>
	static bool InBar(string item) { return uiManager.instance.itemListName.Contains(item); }

	[Fact]
	public void SolvedCabinetRunsItsCompletionStepsAndClosesThroughItsReturn()
	{
		StartLevel(12);
		Click(Scene + "/btn_1");
		Click(Cab(1) + "dial/1");
		Assert.Equal(1, Over(1));
		Assert.True(PanelManager.GetInstance().GetPanel("scene27").GetComponent<scenePanel_common>().isOver1);
		// Solving cabinet 1 sets the drawer flag and clears the lid flag at once. The item, the
		// automatic close and gz1 in the scene follow after a second.
		Assert.True(SQLManager.GetInstance().GetOPState("drawer", 12, 27, false));
		Assert.False(SQLManager.GetInstance().GetOPState("lid", 12, 27, true));
		Assert.False(Shown(Cab(1) + "dial/lid"));
		Engine.Run(1f);
		Assert.True(InBar("key12") && SQLManager.GetInstance().GetItemCount("key12") == 1, "the item is given");
		Assert.False(Shown(Cab(1)), "auto close");
		Assert.True(Shown(Scene + "/openGuiziRoot/gz1") && SQLManager.GetInstance().GetGuiZiState("gz1", 12, 27) > 0);

		Click(Scene + "/btn_2");
		Click(Cab(2) + "dial/1");
		Assert.Equal(1, Over(2));
		// Cabinet 2 uses key12 up, removing it from the bar and from the stored count.
		Assert.False(InBar("key12") || SQLManager.GetInstance().GetItemCount("key12") > 0, "the item is used up");
		Click(Cab(2) + "return");
		Assert.False(Shown(Cab(2)));

		Click(Scene + "/btn_1");
		// Tapping the open drawer closes it after half a second and clears its flag.
		Click(Cab(1) + "dial/drawer");
		Engine.Run(0.5f);
		Assert.False(Shown(Cab(1) + "dial/drawer"), "tap to close");
		Assert.False(SQLManager.GetInstance().GetOPState("drawer", 12, 27, true));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SkipButtonBuysTheSkipUnpaidOrOpensWhenPaidAndIsOfferedAfterFourMinutes()
	{
		StartLevel(12);
		Click(Scene + "/btn_1");
		// 238 one-second ticks pass with no offer; three more, 241 in all, bring it, so it appears
		// at about four minutes.
		for (int s = 0; s < 238; s++) Engine.Tick(1f);
		Assert.False(Shown("Canvas_ui/Root/messageBoxHaveCB(Clone)"));
		for (int s = 0; s < 3; s++) Engine.Tick(1f);
		Assert.Equal("被困住了？花一元跳过吧", TextAt("Canvas_ui/Root/messageBoxHaveCB(Clone)/root/message"));
		Click("Canvas_ui/Root/messageBoxHaveCB(Clone)/root/ok");
		Assert.StartsWith("kbyl_gamepass", TextAt("Canvas_ui/Root/WX_ZFB_payPanel(Clone)/root/info"));
		Click("Canvas_ui/Root/WX_ZFB_payPanel(Clone)/root/close");
		Assert.False(Shown("Canvas_ui/Root/WX_ZFB_payPanel(Clone)"));
		Click(Cab(1) + "dial/pass");
		// The skip button also starts a purchase. A second later the cabinet is still shut and the
		// skip flag is still 0.
		Assert.True(Shown("Canvas_ui/Root/WX_ZFB_payPanel(Clone)"), "the skip button starts a purchase");
		Engine.Run(1f);
		Assert.Equal(-1, Over(1));
		Assert.Equal(0, PlayerPrefs.GetInt("xiaoGamePassg12a"));

		// Once the skip flag for this puzzle is 1, the same button opens the cabinet at once.
		PlayerPrefs.SetInt("xiaoGamePassg12a", 1);
		Click(Cab(1) + "dial/pass");
		Assert.Equal(1, Over(1));
		Click("Canvas_ui/Root/WX_ZFB_payPanel(Clone)/root/close");
		Click("Canvas_ui/Root/messageBox(Clone)/root/ok");
		Engine.Run(1f);
		Click(Scene + "/btn_1");
		// A solved cabinet shows no skip offer, even after 241 seconds.
		for (int s = 0; s < 241; s++) Engine.Tick(1f);
		Assert.False(Shown("Canvas_ui/Root/messageBoxHaveCB(Clone)"), "a done step offers no skip");
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Joins the names of the dial's active pictures, or returns "" when none is shown.
	/// </summary>
	static string Pictures(string dial) { return string.Concat(Find(dial).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)); }
	/// <summary>
	/// Clicks keys plus each name in turn, so numbers stand for child buttons.
	/// </summary>
	static void Press(string keys, params object[] names) { foreach (var n in names) Click(keys + n); }

	[Fact]
	public void TypedCodeOpensOnlyWithTheRightTextInEveryFieldAndThenLocksTheFields()
	{
		StartLevel(12);
		Click(Scene + "/btn_3");
		var f1 = Find(Cab(3) + "lock/1").GetComponent<InputField>();
		var f2 = Find(Cab(3) + "lock/2").GetComponent<InputField>();
		// "open" fails on case, and "OPEN" with "41" still fails. Only "OPEN" with "42" opens,
		// whichever field is typed last.
		Engine.TypeText(f2.gameObject, "42");
		Engine.TypeText(f1.gameObject, "open");
		Engine.TypeText(f2.gameObject, "41");
		Engine.TypeText(f1.gameObject, "OPEN");
		Assert.Equal(-1, Over(3));
		Assert.True(f1.enabled && f2.enabled, "a wrong code stays editable");
		Engine.TypeText(f2.gameObject, "42");
		Assert.Equal(1, Over(3));
		Assert.False(f1.enabled || f2.enabled, "an opened lock is locked");
		Engine.Run(1f);
		// Typing into the disabled field leaves "OPEN", and typing the answer again gives no
		// second code12.
		Engine.TypeText(f1.gameObject, "open");
		Assert.Equal("OPEN", f1.text);
		Engine.TypeText(f1.gameObject, "OPEN");
		Engine.Run(1f);
		Assert.Equal(1, uiManager.instance.itemListName.Cast<string>().Count(n => n == "code12"));
	}

	[Fact]
	public void DigitWheelsTurnOneAtATimeWrapOpenOnTheRightDigitsAndResetOnReopen()
	{
		StartLevel(12);
		Click(Scene + "/btn_4");
		string w = Cab(4) + "wheels/";
		// Nine clicks show 9; two more wrap through 0 to 1.
		for (int i = 0; i < 9; i++) Click(w + "2");
		Assert.Equal("9", TextAt(w + "2/Text"));
		Press(w, 2, 2, 1);
		Assert.Equal("1", TextAt(w + "2/Text"));
		Assert.Equal("1", TextAt(w + "1/Text"));
		Click(Cab(4) + "return");
		Click(Scene + "/btn_4");
		// Reopening the cabinet while it is still shut resets both wheels to 0.
		Assert.Equal("00", TextAt(w + "1/Text") + TextAt(w + "2/Text"));
		Assert.Equal(-1, Over(4));
		// Wheels at 1 and 9 open it; after that the wheels no longer turn.
		Click(w + "1");
		for (int i = 0; i < 9; i++) Click(w + "2");
		Assert.Equal(1, Over(4));
		Click(w + "1");
		Assert.Equal("1", TextAt(w + "1/Text"));
	}

	[Fact]
	public void KeypadAppendsKeysClearsAWrongFullCodeAndOpensOnTheRightOne()
	{
		StartLevel(12);
		Click(Scene + "/btn_5");
		string p = Cab(5) + "pad/";
		Press(p + "keys/", 3, 1);
		Assert.Equal("31", TextAt(p + "InputText"));
		Click(p + "ReSetBtn");
		Assert.Equal("", TextAt(p + "InputText"));
		// 3, 1, 1 is a full wrong code and is cleared. Then 3, 1, 4 opens it, and the extra 4 is
		// not appended.
		Press(p + "keys/", 3, 1, 1);
		Assert.Equal("", TextAt(p + "InputText"));
		Assert.Equal(-1, Over(5));
		Press(p + "keys/", 3, 1, 4, 4);
		Assert.Equal(1, Over(5));
		Assert.Equal("314", TextAt(p + "InputText"));
	}

	[Fact]
	public void PictureDialsShowTheNextPictureWrapAndOpenOnTheRightPictures()
	{
		StartLevel(12);
		Click(Scene + "/btn_6");
		string d = Cab(6) + "dials/";
		// A dial starts with no picture. Three clicks show 3 and a fourth wraps to 1, so pictures
		// 1 and 3 open this lock.
		Assert.Equal("", Pictures(d + "1"));
		Press(d, 1, 1, 1, 2, 2, 2);
		Assert.Equal("33", Pictures(d + "1") + Pictures(d + "2"));
		Assert.Equal(-1, Over(6));
		Click(d + "1");
		Assert.Equal("1", Pictures(d + "1"));
		Assert.Equal(1, Over(6));
		Click(d + "1");
		Assert.Equal("1", Pictures(d + "1"));
	}

	[Fact]
	public void RandomPictureDialsTakeTheAnswerPickedByTheSavedIndex()
	{
		// Saved index 2 makes 1 and 2 the answer: 1 and 1 stays shut, and one more turn of the
		// second dial opens it.
		PlayerPrefs.SetInt("rundom_numb_1", 2);
		StartLevel(12);
		Click(Scene + "/btn_10");
		string d = Cab(10) + "dials/";
		Press(d, 1, 2);
		Assert.Equal(-1, Over(10));
		Click(d + "2");
		Assert.Equal("12", Pictures(d + "1") + Pictures(d + "2"));
		Assert.Equal(1, Over(10));
	}

	[Fact]
	public void OrderedPressesOpenInTheRightOrderAndAWrongPressStartsOver()
	{
		StartLevel(12);
		Click(Scene + "/btn_11");
		string k = Cab(11) + "pad/keys/";
		// A wrong press throws the progress away; only 2, 1, 3 in that order opens it.
		Press(k, 2, 3, 1, 3);
		Assert.Equal(-1, Over(11));
		Press(k, 2, 1, 3);
		Assert.Equal(1, Over(11));
	}

	[Fact]
	public void OrderedPressVariantsStartOverOnAWrongPressOrARestartAndOpenInOrder()
	{
		PlayerPrefs.SetInt("rundom_numb", 1);
		StartLevel(12);
		Click(Scene + "/btn_12");
		// With rundom_numb at 1, cabinet 12 takes 1 then 2. The wrong second 1 does not count as a
		// new first press, so the 2 after it opens nothing.
		Press(Cab(12) + "pad/keys/", 1, 1, 2);
		Assert.Equal(-1, Over(12));
		Press(Cab(12) + "pad/keys/", 1, 2);
		Assert.Equal(1, Over(12));
		Click(Cab(12) + "return");

		Click(Scene + "/btn_13");
		string p = Cab(13) + "pad/";
		// reStart clears progress just as a wrong press does. After that, 2 then 1 opens cabinet
		// 13.
		Press(p, "keys/3", "reStart", "keys/2", "keys/1", "keys/1", "keys/2", "keys/3");
		Assert.Equal(-1, Over(13));
		Press(p + "keys/", 2, 1);
		Assert.Equal(1, Over(13));
		Click(Cab(13) + "return");
		Assert.Empty(Engine.Exceptions);

		// click_by_one_by_r_g1's first OnEnable comes before Start has found its buttons.
		Click(Scene + "/btn_14");
		Assert.Empty(Engine.Exceptions);
		p = Cab(14) + "pad/";
		// rstartBtn drops the pressed 2, so a following 1 alone leaves it shut; 2 then 1 opens it.
		Press(p, "btn/2", "rstartBtn", "btn/1");
		Assert.Equal(-1, Over(14));
		Press(p, "btn/2", "btn/1");
		Assert.Equal(1, Over(14));
	}
}
