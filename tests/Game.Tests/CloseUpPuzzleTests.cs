/*
 * Drives the close-up panels of scene 27 on test level 13 as a player would, through clicks and
 * timed Engine.Run steps, and checks both what each panel shows and what the game saves. Each test
 * starts the level afresh through GameTest. A close-up opens from the scene's hot spot btn_n as
 * panel P(n), and Over and Cabinet read the saved puzzle and cabinet states back from SQLManager.
 * Restart drops every object but keeps the data folder, so a later StartLevel shows only what was
 * saved. The sliding-tile test places the cell markers itself and solves whatever board it gets
 * with a breadth-first search, so it passes for any solvable shuffle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Close-up puzzles on test level 13 (TestResources/game13/scene): tiles, grids, item slots, cabinets and auto steps, choices and evidence.</summary>
public class CloseUpPuzzleTests : GameTest
{
	const string Root = "Canvas_scene/PanelRoot/";
	const string Scene = Root + "scene27(Clone)";
	const string Bag = "Canvas_ui/Root/uiPanel/";

	/// <summary>
	/// P(4), for example, gives "Canvas_scene/PanelRoot/s27_guizi4(Clone)", the panel that the
	/// scene's hot spot btn_4 opens.
	/// </summary>
	static string P(int n) { return Root + "s27_guizi" + n + "(Clone)"; }
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	/// <summary>
	/// Saved completion of puzzle i for level 13, scene 27; the tests read -1 while it is not done
	/// and 1 once it is.
	/// </summary>
	static int Over(int i) { return SQLManager.GetInstance().GetOverGuiZi(13, 27, i); }
	/// <summary>
	/// The tests read -1 before a cabinet was ever changed, 0 once it is saved closed and 1 once it
	/// is saved open.
	/// </summary>
	static int Cabinet(string name) { return SQLManager.GetInstance().GetGuiZiState(name, 13, 27); }
	/// <summary>
	/// Transform.Find also reaches inactive children, unlike GameObject.Find in Shown, so this is
	/// used where a test checks activeSelf.
	/// </summary>
	static Transform SceneAt(string child) { return PanelManager.GetInstance().GetPanel("scene27").Find(child); }
	static scenePanel_common SceneState() { return PanelManager.GetInstance().GetPanel("scene27").GetComponent<scenePanel_common>(); }
	/// <summary>
	/// Names of the active direct children in child order, joined by commas; for example "1,3,5,9"
	/// for a grid with those four lamps lit, and "" when none is active.
	/// </summary>
	static string Lit(string path) { return string.Join(",", Find(path).transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name)); }
	/// <summary>
	/// Counts the active children of root1, root2 and root3. Splitting "" gives one empty entry,
	/// which the filter drops, so an empty row counts 0; for example "2,5,4".
	/// </summary>
	static string Bars(string path) { return string.Join(",", new[] { 1, 2, 3 }.Select(r => Lit(path + "root" + r).Split(',').Count(s => s != ""))); }
	/// <summary>
	/// Leaving through return and tapping the hot spot again builds the panel anew, so it shows
	/// what was saved rather than what was left on screen.
	/// </summary>
	static void Reopen(int n) { Click(P(n) + "/return"); Click(Scene + "/btn_" + n); }

	static void Select(string item)
	{
		// The bag is opened only when its item list is not shown yet, and 0.5 s lets it open
		// before the item is tapped.
		if (!Shown(Bag + "itemRoot")) { Click(Bag + "beibao"); Engine.Run(0.5f); }
		Click(Bag + "itemRoot/root/Viewport/root/" + item);
	}

	// Board of the tiles by where they stand: cell index -> tile number, 0 for the gap.
	static int[] Board(Transform fk)
	{
		var b = new int[9];
		for (int t = 1; t < 9; t++)
		{
			var p = fk.Find("btnRoot/" + t).localPosition;
			b[(int)Math.Round(p.x) - 3 * (int)Math.Round(p.y)] = t;
		}
		return b;
	}

	/// <summary>
	/// Counts the pairs of the eight tiles, gap left out, that stand in the wrong order. On a board
	/// three cells wide a slide never changes the parity of this count, so an even count means 1..8
	/// can be reached.
	/// </summary>
	static int Inversions(int[] b)
	{
		var t = b.Where(x => x != 0).ToArray();
		return Enumerable.Range(0, 8).Sum(i => Enumerable.Range(i + 1, 7 - i).Count(j => t[i] > t[j]));
	}

	/// <summary>
	/// Two cells share an edge if they are a row apart (difference 3), or a column apart within one
	/// row. Cells 2 and 3 differ by 1 but lie in rows 0 and 1, so they are not beside each other.
	/// </summary>
	static bool Beside(int a, int g) { return Math.Abs(a - g) == 3 || (Math.Abs(a - g) == 1 && a / 3 == g / 3); }

	// Shortest list of tiles to press from board b to 1..8 (breadth-first over the boards).
	static List<int> Solve(int[] b)
	{
		// Boards are strings of nine digits read cell by cell. prev maps each board seen to the
		// board it came from and the tile pressed. The start maps to null, which ends the walk
		// back. The start must be solvable: otherwise the queue runs empty and Dequeue throws.
		string start = string.Concat(b), goal = "123456780";
		var prev = new Dictionary<string, (string from, int tile)> { [start] = (null, 0) };
		var queue = new Queue<string>(new[] { start });
		while (!prev.ContainsKey(goal))
		{
			var s = queue.Dequeue();
			int g = s.IndexOf('0');
			foreach (int n in Enumerable.Range(0, 9).Where(n => Beside(n, g)))
			{
				// Pressing the tile in cell n moves its digit into the gap and leaves '0' in cell
				// n.
				var c = s.ToCharArray(); c[g] = c[n]; c[n] = '0';
				var next = new string(c);
				// TryAdd keeps only the first way a board is reached. Breadth-first order makes
				// that a shortest one, and each board is queued once.
				if (prev.TryAdd(next, (s, s[n] - '0'))) queue.Enqueue(next);
			}
		}
		var path = new List<int>();
		// Walks back from the goal, inserting at the front so that the taps come in the order they
		// are made. A board that starts solved gives an empty list.
		for (var s = goal; prev[s].from != null; s = prev[s].from) path.Insert(0, prev[s].tile);
		return path;
	}

	// Sliding tiles (move_fk); the cell markers get the positions a designer gives them, which layouts cannot hold.
	[Fact]
	public void SlidingTilesShuffleSolvablyMoveOnlyBesideTheGapAndOpenWhenSolved()
	{
		StartLevel(13);
		Engine.Click(Find(Scene + "/btn_1"));
		var fk = Find(P(1) + "/fk").transform;
		// Marker c + 1 goes to column c % 3, row -(c / 3); for example marker 6 (c = 5) goes to
		// (2, -1), which Board reads as cell 5.
		for (int c = 0; c < 9; c++) fk.Find("posRoot/" + (c + 1)).localPosition = new Vector3(c % 3, -(c / 3), 0);
		Engine.Run(0.1f);
		// Each reopening gives a fresh board, and every one must have even parity to be solvable.
		for (int i = 0; i < 12; i++)
		{
			Assert.True(Inversions(Board(fk)) % 2 == 0, "unsolvable shuffle " + string.Concat(Board(fk)));
			Reopen(1);
		}
		// 0.3 s lets a slide finish before the board is read again.
		Action<int> press = t => { Click(P(1) + "/fk/btnRoot/" + t); Engine.Run(0.3f); };
		var board = Board(fk);
		// The gap has at most four neighbours, so among eight tiles one that is not beside it
		// always exists. Pressing it must leave the board unchanged.
		press(board.First(t => t != 0 && !Beside(Array.IndexOf(board, t), Array.IndexOf(board, 0))));
		Assert.Equal(board, Board(fk));
		// A tile tapped again mid-slide goes back, and the gap stays on its cell.
		int gap = Array.IndexOf(board, 0), near = board.First(t => t != 0 && Beside(Array.IndexOf(board, t), gap));
		// The first tap starts the slide. The press 0.1 s later comes mid-slide and sends the tile
		// back. The last press slides it into the gap for good.
		Engine.Click(Find(P(1) + "/fk/btnRoot/" + near));
		Engine.Run(0.1f);
		press(near);
		press(near);
		// The gap's cell index gives the expected position; for example gap 4 gives (1, -1, 0).
		Assert.Equal(new Vector3(gap % 3, -(gap / 3), 0), fk.Find("btnRoot/" + near).localPosition);
		board = Board(fk);
		// The puzzle must stay unsolved before every press, so it opens only on the last tile.
		foreach (int t in Solve(board)) { Assert.Equal(-1, Over(1)); press(t); }
		Assert.Equal("123456780", string.Concat(Board(fk)));
		Assert.Equal(1, Over(1));
		Assert.True(SceneState().isOver1);
		Click(P(1) + "/return");
		Assert.True(Shown(Scene + "/openGuiziRoot/gz1"));
		Assert.Empty(Engine.Exceptions);
	}

	// Toggle grid (change_color_g5) through hot spot btn_2.
	[Fact]
	public void ToggleGridFlipsThePressedCellAndOpensOnTheExactPattern()
	{
		StartLevel(13);
		Click(Scene + "/btn_2");
		const string g = Root + "s27_guizi2(Clone)/g5/";
		foreach (var c in new[] { 1, 3, 5, 9 }) Click(g + "btnRoot/" + c);
		Assert.Equal("1,3,5,9", Lit(g + "dianLiangRoot"));
		Assert.Equal(-1, Over(2));
		// Pressing 3 again turns it off, which leaves 1, 5 and 9, the lit pattern that opens the
		// cabinet.
		Click(g + "btnRoot/3");
		Assert.Equal(1, Over(2));
		Assert.True(SceneState().isOver2);
		Assert.Equal(1, Cabinet("gz2"));
		// Once solved, the grid ignores further presses, so pressing 7 leaves the lamps at 1, 5
		// and 9.
		Click(g + "btnRoot/7");
		Assert.Equal("1,5,9", Lit(g + "dianLiangRoot"));
		Assert.Empty(Engine.Exceptions);
	}

	// Rules: the second answer, g1_ lamps, g1_btnClickGame bars (clamped 0..6, restart, reset on reopening).
	[Fact]
	public void SecondAnswerLampsAndBarsFollowTheirPressRulesAndRestart()
	{
		StartLevel(13);
		Click(Scene + "/btn_2");
		// Lighting 3, 5 and 7 from the start also opens, the grid's second answer.
		foreach (var c in new[] { 3, 5, 7 }) Click(P(2) + "/g5/btnRoot/" + c);
		Assert.Equal(1, Over(2));

		Click(P(2) + "/return");
		Click(Scene + "/btn_3");
		string l = P(3) + "/lamps/";
		// Presses come in order and are not undone between steps, so each expected set is the
		// result of every press so far.
		foreach (var (b, lit) in new[] { ("btn1", "1"), ("btn2", "2,3"), ("btn4", "3,4"), ("btn3", "3,5"), ("btn5", "2,5") })
		{
			Click(l + b);
			Assert.Equal(lit, Lit(l + "root"));
		}
		Click(l + "reStartBtn");
		Assert.Equal("", Lit(l + "root"));
		// After the restart these three presses light 2, 3, 4 and 5 without solving; btn1 then
		// completes puzzle 3.
		foreach (var b in new[] { "btn4", "btn5", "btn2" }) Click(l + b);
		Assert.Equal("2,3,4,5", Lit(l + "root"));
		Assert.Equal(-1, Over(3));
		Click(l + "btn1");
		Assert.Equal(1, Over(3));

		string bars = P(3) + "/bars/";
		Assert.Equal("2,5,4", Bars(bars));
		// Two presses take row 1 from 2 to 6 and row 2 from 5 to 1, which shows the effect
		// stopping at the ends of 0..6.
		Click(bars + "btn1"); Click(bars + "btn1");
		Assert.Equal("6,1,4", Bars(bars));
		Click(bars + "reStart");
		Assert.Equal("2,5,4", Bars(bars));
		foreach (var b in new[] { "btn2", "btn1", "btn2", "btn1" }) Click(bars + b);
		Assert.Equal("4,1,2", Bars(bars));
		Assert.Equal(-1, Over(4));
		// This press solves the bars at 4, 2, 4, and puzzle 4 is saved done.
		Click(bars + "btn3");
		Assert.Equal("4,2,4", Bars(bars));
		Assert.Equal(1, Over(4));
		Reopen(3);
		// Reopening puts the bars back at 2, 5, 4 even though puzzle 4 stays saved done.
		Assert.Equal("2,5,4", Bars(bars));
		Assert.Empty(Engine.Exceptions);
	}

	// Item slots (putItem_op_xwj) with items given by uiManager.GetItem and selected in the bar.
	[Fact]
	public void SelectedItemsArePlacedSavedAndUsedUpAndAllPlacedOpens()
	{
		StartLevel(13);
		uiManager.instance.GetItem(null, "g13_gem");
		uiManager.instance.GetItem(null, "g13_coin");
		Click(Scene + "/btn_4");
		string p = P(4) + "/put/";
		// Tapping the slot with nothing selected only shows the hint.
		Click(p + "click");
		Assert.True(Shown(p + "hint"));
		Select("g13_gem");
		Click(p + "click");
		Assert.True(Shown(p + "itemRoot/g13_gem"));
		Assert.True(SQLManager.GetInstance().GetPutItemState("g13_gem", 13, 27));
		// The placed gem is used up: none is left in the bag, and its copy appears in the scene's
		// sceneOBJ1.
		Assert.Equal(0, SQLManager.GetInstance().GetItemCount("g13_gem"));
		Assert.False(Shown(Bag + "itemRoot/root/Viewport/root/g13_gem"));
		Assert.True(SceneAt("sceneOBJ1/g13_gem").gameObject.activeSelf);
		Assert.Equal(-1, Over(5));
		Select("g13_coin");
		Click(p + "click");
		Assert.Equal(1, Over(5));
		Assert.True(SceneState().isOver5);
		// With both items placed, the bag list is empty.
		Assert.Equal(new string[0], gameSceneManager.instance.itemList);
		Assert.Empty(Engine.Exceptions);
	}

	// Rules: a wrong item is refused; g1_fanshu places once then opens; g1_initpage4 shows the placed page.
	[Fact]
	public void WrongItemIsRefusedAndASlotPlacedOnceOpensOnTheNextTapAndStaysAfterRestart()
	{
		StartLevel(13);
		uiManager.instance.GetItem(null, "g13_key");
		uiManager.instance.GetItem(null, "g13_rock");
		Click(Scene + "/btn_4");
		Select("g13_rock");
		Click(P(4) + "/put/click");
		// The rock is refused: the hint shows, nothing is saved and the rock stays in the bag.
		Assert.True(Shown(P(4) + "/put/hint"));
		Assert.False(SQLManager.GetInstance().GetPutItemState("g13_rock", 13, 27));
		Assert.Equal(1, SQLManager.GetInstance().GetItemCount("g13_rock"));

		Click(P(4) + "/return");
		Click(Scene + "/btn_5");
		string s = P(5) + "/slot/";
		Assert.Equal("1", Lit(P(5) + "/page"));
		// Tapping while the refused rock is still selected neither opens the slot nor uses the
		// rock up.
		Click(s + "click");
		Assert.Equal(-1, Over(10));
		Assert.Equal(1, SQLManager.GetInstance().GetItemCount("g13_rock"));
		Select("g13_key");
		Click(s + "click");
		// 0.5 s gives the placed key time to show before the checks.
		Engine.Run(0.5f);
		Assert.True(Shown(s + "itemRoot/g13_key"));
		Assert.True(Shown(s + "glow"));
		Assert.Equal(1, Over(6));
		Assert.Equal(0, SQLManager.GetInstance().GetItemCount("g13_key"));
		Assert.Equal(-1, Over(10));
		// With the key placed, the next tap completes puzzle 10.
		Click(s + "click");
		Assert.Equal(1, Over(10));
		Reopen(5);
		Assert.Equal("2", Lit(P(5) + "/page"));

		// Restart keeps the data folder, so the placed key is reloaded from the saves.
		Restart();
		StartLevel(13);
		Assert.True(Shown(s + "itemRoot/g13_key"), "the reopened slot shows the placed key");
		Assert.Empty(Engine.Exceptions);
	}

	// Door (canOpen_closeGuiziRoot) through hot spot btn_6.
	[Fact]
	public void DoorOpensAndClosesWithItsStateSavedAcrossARestart()
	{
		StartLevel(13);
		Click(Scene + "/btn_6");
		string d = P(6) + "/door/";
		// An open door lists close_btn and root; a closed one lists only open_btn.
		Assert.Equal("close_btn,root", Lit(P(6) + "/door"));
		Click(d + "close_btn");
		Assert.Equal("open_btn", Lit(P(6) + "/door"));
		Assert.Equal(0, Cabinet("gz6"));
		Click(d + "open_btn");
		Assert.Equal("close_btn,root", Lit(P(6) + "/door"));
		Assert.Equal(1, Cabinet("gz6"));
		Assert.True(SceneAt("openGuiziRoot/gz6").gameObject.activeSelf);
		// The door is left closed, so after the restart it is loaded closed and the scene hides
		// gz6.
		Click(d + "close_btn");

		Restart();
		StartLevel(13);
		Assert.Equal("open_btn", Lit(P(6) + "/door"));
		Click(P(6) + "/return");
		Assert.False(Shown(Scene + "/openGuiziRoot/gz6"));
		Assert.Empty(Engine.Exceptions);
	}

	// Rules: open_guizi and its check, OverScene, colorChange, loadScene, showFristPanel.
	[Fact]
	public void LockWaitsForItsCheckAutoStepsOpenOnEnableAndAfterTheFadeAndThePassageMovesOn()
	{
		StartLevel(13);
		Click(Scene + "/btn_10");
		Click(P(10) + "/lock/click");
		Assert.True(Shown(P(10) + "/lock/hint"));
		Assert.Equal(-1, Cabinet("gz10"));
		// Saving puzzle 2 as done is the check the lock waits for; the next tap opens gz10 and
		// hides its click.
		SQLManager.GetInstance().SaveOverGuiZi(13, 27, 2, 1);
		Click(P(10) + "/lock/click");
		Assert.Equal(1, Cabinet("gz10"));
		Assert.False(Shown(P(10) + "/lock/click"));

		Click(P(10) + "/return");
		Click(Scene + "/btn_11");
		Assert.Equal(-1, Cabinet("gz11"));
		Assert.Equal(-1, Over(11));
		// Puzzle 11 completes on its own after 1 s, while gz11 opens only on a later enable once
		// puzzle 1 is saved done.
		Engine.Run(1f);
		Assert.Equal(1, Over(11));
		SQLManager.GetInstance().SaveOverGuiZi(13, 27, 1, 1);
		Reopen(11);
		Assert.Equal(1, Cabinet("gz11"));

		Click(P(11) + "/return");
		Click(Scene + "/btn_12");
		// 0.2 s lets the passage replace scene 27 with scene 7.
		Engine.Run(0.2f);
		Assert.True(Shown(Root + "scene7(Clone)"));
		Assert.False(Shown(Scene));
		Assert.Equal(7, GameManager.cur_scene);
		Assert.True(Shown(Bag + "FirstPayPanel(Clone)"), "the first-pay offer of scene 7");
		Assert.Empty(Engine.Exceptions);
	}

	// Choices (seleAction through GameManager.showSele, table Data/SeleInfo 1301) and OpenHeidOBJ.
	[Fact]
	public void ChosenAnswerOpensItsObjectAndSavesItsKeyWhichShowsTheClue()
	{
		StartLevel(13);
		Click(Scene + "/btn_14");
		Assert.False(Shown(P(14) + "/clue/item"));
		Click(P(14) + "/return");
		Click(Scene + "/btn_13");
		const string sele = Root + "selePanel(Clone)/root/";
		Assert.Equal("Who took the key?", TextAt(sele + "question"));
		Assert.Equal("The guard", TextAt(sele + "sele2"));
		// Only two answers show, so sele3 stays hidden.
		Assert.False(Shown(sele + "sele3"));
		Click(sele + "sele2");
		Assert.False(Shown(Root + "selePanel(Clone)"));
		Assert.Equal("b", Lit(P(13) + "/ask"));
		// Choosing the second answer sets valueKey2 only and saves cabinet b13 open, which makes
		// the clue on panel 14 appear.
		Assert.Equal(1, PlayerPrefs.GetInt("valueKey2"));
		Assert.Equal(0, PlayerPrefs.GetInt("valueKey1"));
		Assert.Equal(1, Cabinet("b13"));
		Click(P(13) + "/return");
		Click(Scene + "/btn_14");
		Assert.True(Shown(P(14) + "/clue/item"));
		Assert.Empty(Engine.Exceptions);
	}

	// Rules: showIcon, showXiongShou, randomChange, randomShowTip, s7_guizi5_returnTalk.
	[Fact]
	public void EvidenceFollowsSavedStepsEventsAndVariantsAndLeavingTheTalkShowsTheNextHotSpot()
	{
		// Set before the level starts, so the panel shows variant 2.
		PlayerPrefs.SetInt("rundom_numb", 2);
		StartLevel(13);
		Click(Scene + "/btn_14");
		string e = P(14) + "/";
		Assert.Equal("", Lit(e + "icon") + Lit(e + "suspect"));
		Assert.Equal("2", Lit(e + "variant"));
		// Assert.Single with this filter demands exactly one active tip.
		Assert.Single(Lit(e + "tip").Split(','), s => s != "");
		SQLManager.GetInstance().SaveOverGuiZi(13, 27, 2, 1);
		GameManager.GetInstance().setEventIsOk("p1_5_指纹");
		Reopen(14);
		// The icon shows once puzzle 2 is saved done and the first event is set, but the suspect
		// needs the second event as well.
		Assert.Equal("mark", Lit(e + "icon"));
		Assert.Equal("", Lit(e + "suspect"));
		GameManager.GetInstance().setEventIsOk("p1_7_血迹");
		Reopen(14);
		Assert.Equal("face", Lit(e + "suspect"));

		Click(P(14) + "/return");
		Click(Scene + "/btn_12");
		Engine.Run(0.2f);
		// In scene 7, btn_10 stays hidden until the talk panel opened from btn_5 is left.
		Assert.False(Shown(Root + "scene7(Clone)/btn_10"));
		Click(Root + "scene7(Clone)/btn_5");
		Click(Root + "s7_guizi5(Clone)/return");
		Assert.True(Shown(Root + "scene7(Clone)/btn_10"));
		Assert.Empty(Engine.Exceptions);
	}
}
