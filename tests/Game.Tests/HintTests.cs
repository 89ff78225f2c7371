/*
 * Drives the level-14 help panel from the HUD and checks what it shows and what it charges.
 * Reaching an unseen page takes one hint, a page already seen is free, and with no hints left the
 * ad panel opens. The pages seen can then be browsed on their own in the bought-pages panel. The
 * constructor sets the page count to 3 before every test. The second test shows that pages marked
 * solved beforehand open for free in the system language, and that each level keeps its own seen
 * pages.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintTests : GameTest
{
	const string Hud = "Canvas_ui/Root/uiPanel/";
	const string Help = "Canvas_ui/Root/helpPanel(Clone)/root/";
	const string Bought = Hud + "helpPanel_buy(Clone)/root/";

	public HintTests() { NewHelpProcess(); }

	/// <summary>Level 14's page count (the game sets only level 1's).</summary>
	internal static void NewHelpProcess()
	{
		GameManager.GetInstance().HelpMaxPage = 3;
	}

	/// <summary>Page counter, page text, and the hints left as the help panel shows them.</summary>
	static string Page(string panel)
	{
		// Example: on page 1 of the help panel with 4 hints left this gives "1/3 Page 1: look at
		// the desk. 4". The bought-pages panel has no gold text, so its string ends after the page
		// text.
		return TextAt(panel + "jd/Text") + " " + TextAt(panel + "infoText") + (panel == Help ? " " + TextAt(Help + "gold") : "");
	}

	[Fact]
	public void HelpShowsPagesEachBoughtWithOneHintAndBoughtPagesCanBeBrowsed()
	{
		StartLevel(14);
		Click(Hud + "Button_help");
		Assert.Equal("1/3 Page 1: look at the desk. 4", Page(Help));
		Assert.Equal("1", Find(Help + "item1").GetComponent<Image>().sprite.name);
		Assert.Equal("4", TextAt(Hud + "Button_help/Text"));
		Assert.Null(GameObject.Find(Help + "last"));
		Click(Help + "next");
		// Page 2 has not been seen, so showing it takes the hints from 4 to 3. Going back to page
		// 1 costs nothing.
		Assert.Equal("2/3 Page 2: open the drawer. 3", Page(Help));
		Click(Help + "last");
		Assert.Equal("1/3 Page 1: look at the desk. 3", Page(Help));

		GameManager.GetInstance().ChangeTipsCount(-3);
		Click(Help + "next");
		Click(Help + "next");
		// With no hints, the first next reaches page 2, already seen, for free. The second asks
		// for unseen page 3, stays on page 2 and opens the ad panel instead.
		Assert.Equal("2/3 Page 2: open the drawer. 0", Page(Help));
		Find("Canvas_ui/Root/helpPanel(Clone)/lookADPanel(Clone)");
		Click(Help + "return");
		Assert.Null(GameObject.Find("Canvas_ui/Root/helpPanel(Clone)"));

		// The buy-help button counts the seen pages. Its panel therefore lists only pages 1 and 2
		// and has no next button on the last one.
		Assert.Equal("2", TextAt(Hud + "Button_buyhelp/Text"));
		Click(Hud + "Button_buyhelp");
		Assert.Equal("1/2 Page 1: look at the desk.", Page(Bought));
		Click(Bought + "next");
		Assert.Equal("2/2 Page 2: open the drawer.", Page(Bought));
		Assert.Equal("2", Find(Bought + "item1").GetComponent<Image>().sprite.name);
		Assert.Null(GameObject.Find(Bought + "next"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HelpOpensAtTheFirstUnsolvedPageWithEarlierPagesFreeInTheSystemLanguage()
	{
		Application.systemLanguage = SystemLanguage.ChineseSimplified;
		StartLevel(14);
		Click(Hud + "Button_buyhelp");
		Assert.Equal("你没有查看过的攻略！", TextAt("Canvas_ui/Root/messageBox(Clone)/root/message"));
		Assert.Null(GameObject.Find(Hud + "helpPanel_buy(Clone)"));

		// With page 1 marked done, the panel opens at page 2 and the hints are still 4. Going back
		// shows page 1's Simplified Chinese text at no cost.
		helpPanel.changeCurPage(1);
		Click(Hud + "Button_help");
		Assert.Equal("2/3 Page 2: open the drawer. 4", Page(Help));
		Click(Help + "last");
		Assert.Equal("1/3 第一页：看桌子。 4", Page(Help));
		Assert.Equal("2", TextAt(Hud + "Button_buyhelp/Text"));

		// Another level in the same session has its own viewed pages.
		Click(Help + "return");
		// Both the static level and the manager's level are set before reopening, and the counter
		// starts again at 1/3.
		GameManager.cur_level = 13;
		GameManager.GetInstance().SetCurLevel(13);
		Click(Hud + "Button_help");
		Assert.Equal("1/3", TextAt(Help + "jd/Text"));
	}
}
