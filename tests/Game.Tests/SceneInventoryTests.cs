/*
 * Drives level 11, and level 1 for close-ups, through clicks, the scene manager and the HUD. It
 * checks the bar, the saved inventory, counters and panels, often across Restart, to see what the
 * save brings back. Bar reads the slots a HUD shows, Save reads the stored inventory, and Give
 * adds items with no source object. Several tests also check that the engine recorded no
 * exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level load, scene navigation, inventory, counters and the old HUD on test level 11.</summary>
public class SceneInventoryTests : GameTest
{
	const string Root = "Canvas_scene/PanelRoot", S27 = Root + "/scene27(Clone)", S28 = Root + "/scene28(Clone)";
	const string Hud = "Canvas_ui/Root/uiPanel", Slots = Hud + "/itemRoot/root/Viewport/root";

	static gameSceneManager Scene { get { return gameSceneManager.instance; } }

	/// <summary>Item names the bar shows (slots with their icon on), in order.</summary>
	static string Bar(Transform hud = null)
	{
		// Falls back to the live uiManager HUD when no other HUD is passed, so the old HUD can be
		// read with the same helper.
		var root = (hud ?? uiManager.instance.transform).Find("itemRoot/root/Viewport/root");
		// A slot whose daoju child is inactive counts as empty. Joining the names gives, for
		// example, "g11_hook,g11_gem", and "" for an empty bar.
		return string.Join(",", root.Cast<Transform>().Where(t => t.Find("daoju").gameObject.activeSelf).Select(t => t.name));
	}

	static string Save() { return string.Join(",", SQLManager.GetInstance().GetInventory().Cast<string>()); }

	/// <summary>
	/// A null source skips the flight, so the item shows in the bar at once. A call with a source
	/// object shows it only after about 1.1 seconds.
	/// </summary>
	static void Give(params string[] items) { foreach (var i in items) uiManager.instance.GetItem(null, i); }

	[Fact]
	public void LevelLoadReopensSavedSceneSubPanelAndInventoryAndRunsTheHud()
	{
		StartLevel(11);
		Click(S27 + "/btn_3");
		Click(S28 + "/btn_1");
		Give("g11_coin");
		// setGoldCount adds to the balance: the starting 20 plus 7 gives the X27 read after the
		// restart.
		GameManager.GetInstance().setGoldCount(7);
		// Tips start at 5, so -2 leaves the 3 shown on the help button.
		GameManager.GetInstance().ChangeTipsCount(-2);

		Restart();
		GameManager.GetInstance().loadLevel(11);
		// The loading text is up at 0.5 s, but the saved scene is only in place after a further
		// 0.7 s.
		Engine.Run(0.5f);
		Find("loadingText");
		Engine.Run(0.7f);
		// The saved sub-panel opens over scene28, which stays hidden beneath it.
		Assert.False(PanelManager.GetInstance().GetPanel("scene28").gameObject.activeSelf);
		Find(Root + "/s28_guizi1(Clone)");
		Assert.Equal("g11_coin", Bar());
		Assert.Equal("X27", TextAt(Hud + "/mask/root/Button_Gold/Text"));
		Assert.Equal("3", TextAt(Hud + "/Button_help/Text"));
		Assert.Equal("0", TextAt(Hud + "/Button_buyhelp/Text"));
		Assert.Null(GameObject.Find(Hud + "/Button_setting"));
		// The settings button appears only after two more seconds, by which time the bar has slid
		// to -550.
		Engine.Run(2f);
		Find(Hud + "/Button_setting");
		Assert.Equal(-550f, uiManager.instance.transform.Find("mask/root").localPosition.x);
		Engine.Run(31f);
		Assert.Null(GameObject.Find(Hud + "/Button_vedio"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HudHidesBoughtAdRemovalAndARatingClickKeepsTheSettingsBarTenMoreSeconds()
	{
		// With the ads preference at 1, the remove-ad button is not shown.
		PlayerPrefs.SetInt("ads", 1);
		StartLevel(11);
		Assert.Null(GameObject.Find(Hud + "/Button_removeAD"));
		// The rating click delays the settings button: it is still hidden after 9.5 s and shows by
		// 10.5 s.
		Click(Hud + "/mask/root/Button_dianzan");
		Engine.Run(9.5f);
		Assert.Null(GameObject.Find(Hud + "/Button_setting"));
		Engine.Run(1f);
		Find(Hud + "/Button_setting");
	}

	[Fact]
	public void HotSpotsNavigateAndSavedProgressIsRestored()
	{
		// With rundom_numb at 2, btn_2 opens the s13_guizi2_2 close-up and hides scene27.
		PlayerPrefs.SetInt("rundom_numb", 2);
		StartLevel(11);
		Click(S27 + "/btn_2");
		Assert.Null(GameObject.Find(S27));
		Click(Root + "/s13_guizi2_2(Clone)/return");
		Click(S27 + "/btn_3");
		Assert.Equal(28, GameManager.GetInstance().GetCurScene());
		Click(S28 + "/btn_9");
		Assert.Equal(27, GameManager.GetInstance().GetCurScene());
		Click(S27 + "/btn_1");
		Click(Root + "/s27_guizi1(Clone)/box/click");
		Click(Root + "/s27_guizi1(Clone)/return");
		Click(S27 + "/openGuiziRoot/gz1/g11_key");
		// What other scripts save: an item placed in the scene.
		SQLManager.GetInstance().ChangePutItemState("g11_vase", 11, 27, true);

		Restart();
		StartLevel(11);
		// After the restart, the cabinet reads as solved and stays open. The key is taken from it,
		// the placed vase and the loose coin are shown, and btn_5 is gone.
		Assert.True(PanelManager.GetInstance().GetPanel("scene27").GetComponent<scenePanel_common>().isOver1);
		Find(S27 + "/openGuiziRoot/gz1");
		Assert.Null(GameObject.Find(S27 + "/openGuiziRoot/gz1/g11_key"));
		Find(S27 + "/sceneOBJ1/g11_vase");
		Find(S27 + "/getItemRoot/g11_coin");
		Assert.Null(GameObject.Find(S27 + "/btn_5"));
		// Each saved event slot tells its own listeners when the scene shows again.
		var scene = PanelManager.GetInstance().GetPanel("scene27").GetComponent<scenePanel_common>();
		var told = new System.Collections.Generic.List<string>();
		scene.valueChange1 += b => told.Add("1" + b);
		scene.valueChange2 += b => told.Add("2" + b);
		// Only slot 2 is saved as done, so showing the panel again tells valueChange1 False and
		// valueChange2 True.
		SQLManager.GetInstance().SaveDataByKey("_OverEvent", 11, 27, 2, 1);
		// Turning the panel off and on again is what makes the listeners fire here.
		scene.gameObject.SetActive(false);
		scene.gameObject.SetActive(true);
		Assert.Equal(new[] { "1False", "2True" }, told);
		// btn_21 passes the level: level 12 reads as 1 and the Passloading scene is loaded.
		Click(S27 + "/btn_21");
		Assert.Equal(1, GameManager.GetLevelState(12));
		Assert.Equal("Passloading", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ClickedLooseItemFliesIntoTheBarAndStaysTakenAfterARestart()
	{
		StartLevel(11);
		// Clicking removes the coin from the scene at once. The bar only lists it after the 1.1 s
		// flight.
		Click(S27 + "/getItemRoot/g11_coin");
		Assert.Null(GameObject.Find(S27 + "/getItemRoot/g11_coin"));
		Engine.Run(1.1f);
		Assert.Equal("g11_coin", Bar());
		Assert.Equal("g11_coin", Save());

		Restart();
		StartLevel(11);
		Assert.Null(GameObject.Find(S27 + "/getItemRoot/g11_coin"));
		Assert.Equal("g11_coin", Bar());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ItemsFlyIntoTheBarAreSelectedUsedComposedAndRestored()
	{
		StartLevel(11);
		// With a source transform, the item is saved at once, but the bar stays empty until the
		// flight ends at about 1.1 s.
		uiManager.instance.GetItem(Find(S27 + "/getItemRoot/g11_coin").transform, "g11_coin");
		Assert.Equal("g11_coin", Save());
		Assert.Equal("", Bar());
		Engine.Run(1.1f);
		Assert.Equal("g11_coin", Bar());
		Give("g11_key", "g11_rope");
		Click(Hud + "/beibao");
		// The item table is read by the home scene's table object, as on a launch.
		new GameObject("tables").AddComponent<readItemData>();
		// One tick lets the new table component start before the slots are clicked, so the coin's
		// description can be shown.
		Engine.Tick();
		Click(Slots + "/g11_coin");
		Assert.Equal("An old coin", TextAt("Canvas_ui/Root/itemText"));
		// Selecting a slot marks it with Image_jihuo and removes the mark from any other slot.
		Click(Slots + "/g11_key");
		Assert.Equal("g11_key", Scene.GetSelectOBJ().name);
		Find(Slots + "/g11_key/Image_jihuo");
		Assert.Null(GameObject.Find(Slots + "/g11_coin/Image_jihuo"));
		// Using the coin drops it from the bar and the save and clears the selection, even though
		// the key was the selected item.
		Scene.useItem("g11_coin");
		Assert.Null(Scene.GetSelectOBJ());
		Assert.Equal("g11_key,g11_rope", Bar());
		Assert.Equal("g11_key,g11_rope", Save());
		// Compose removes both parts and adds the result, so the scene's list becomes just
		// g11_hook.
		Scene.composeItem("g11_key", "g11_rope", "g11_hook");
		Assert.Equal(new[] { "g11_hook" }, Scene.itemList);
		Give("g11_gem");
		Assert.Equal("g11_hook,g11_gem", Bar());

		Restart();
		StartLevel(11);
		// The restore keeps the saved order: the composed hook first, then the gem given after it.
		Assert.Equal("g11_hook,g11_gem", Bar());
		Assert.Equal(new[] { "g11_hook", "g11_gem" }, Scene.itemList);
	}

	[Fact]
	public void SelectingAnItemWithAnotherCloseUpClosesTheOpenOne()
	{
		PlayerPrefs.SetInt("rundom_numb", 1);
		StartLevel(1);
		Give("g1_chuanzhanrj", "g1_popleInfos");
		Click(Hud + "/beibao");
		Click(Slots + "/g1_chuanzhanrj");
		Find(Root + "/Event_g1_chuanzhanrj_1(Clone)");
		// A second item that opens a close-up replaces the first close-up instead of stacking on
		// it.
		Click(Slots + "/g1_popleInfos");
		Find(Root + "/Event_g1_popleInfos(Clone)");
		// Going back from it leads to the scene, not to the first close-up.
		Scene.lastPanel();
		Find(S27);
		Assert.Null(GameObject.Find(Root + "/Event_g1_chuanzhanrj_1(Clone)"));
	}

	[Fact]
	public void RewardItemIsListedOnceSoAfterUseAndComposeOnlyTheSavedItemsRemain()
	{
		StartLevel(11);
		Give("g11_key", "g11_rope");
		Click(S27 + "/btn_1");
		Click(Root + "/s27_guizi1(Clone)/box/click");
		// After the box click, using g11_gem and composing key and rope leaves g11_hook alone in
		// the save, the scene's list and the bar. No extra copy of the gem is left in any of them.
		Scene.useItem("g11_gem");
		Scene.composeItem("g11_key", "g11_rope", "g11_hook");
		Assert.Equal("g11_hook", Save());
		Assert.Equal(new[] { "g11_hook" }, Scene.itemList);
		Assert.Equal("g11_hook", Bar());
	}

	[Fact]
	public void RestoredItemsStayAfterACompose()
	{
		StartLevel(11);
		Give("g11_coin", "g11_key", "g11_rope");
		Restart();
		StartLevel(11);
		// Compose also works on items that came back from the save, and the untouched coin keeps
		// its place before the result.
		Scene.composeItem("g11_key", "g11_rope", "g11_hook");
		Assert.Equal(new[] { "g11_coin", "g11_hook" }, Scene.itemList);
		Assert.Equal("g11_coin,g11_hook", Bar());
		Scene.useItem("g11_coin");
		Assert.Equal("g11_hook", Bar());
		Scene.useItem("g11_hook");
		Assert.Equal("", Bar());
	}

	[Fact]
	public void CountersTellListenersAndKeepPagesLevelsAndScenesApart()
	{
		StartLevel(11);
		var gm = GameManager.GetInstance();
		var told = new System.Collections.Generic.List<string>();
		gm.AddEvent_gold(() => told.Add("gold" + gm.getGoldCount()));
		gm.AddEvent_tip(() => told.Add("tips" + gm.getTipsCount()));
		// Each change calls its listener once with the new total: gold 20 + 15 = 35, tips 5 - 2 =
		// 3.
		gm.setGoldCount(15);
		gm.ChangeTipsCount(-2);
		Assert.Equal(new[] { "gold35", "tips3" }, told);
		Assert.Equal("X35", TextAt(Hud + "/mask/root/Button_Gold/Text"));
		Assert.Equal("3", TextAt(Hud + "/Button_help/Text"));

		GameManager.cur_level = 1;
		PlayerPrefs.SetInt("Tips3_1", 1);
		PlayerPrefs.SetInt("Tips3_2", 1);
		// With both Tips3 keys set, the bought list holds just page 3, and the buy-help label
		// shows its count, 1. After allTips1 is set, the list holds 75 entries.
		gm.SetbuyPageCount();
		Assert.Equal(new[] { 3 }, gm.buyPageCount);
		Assert.Equal("1", TextAt(Hud + "/Button_buyhelp/Text"));
		PlayerPrefs.SetInt("allTips1", 1);
		gm.SetbuyPageCount();
		Assert.Equal(75, gm.buyPageCount.Count);

		// Clearing at level 1 and then at level 3 leaves curPassLevel at 1.
		gm.clear();
		GameManager.cur_level = 3;
		gm.clear();
		Assert.Equal(1, PlayerPrefs.GetInt("curPassLevel"));
		// passLevel(5) sets level 4's state to 1 and leaves 6 at 0. It also makes 5 the current
		// level with the pass-over flag at 1.
		GameManager.passLevel(5);
		Assert.Equal(1, GameManager.GetLevelState(4));
		Assert.Equal(0, GameManager.GetLevelState(6));
		Assert.Equal(5, gm.GetCurLevel());
		Assert.Equal(1, gm.GetIsPassOver());

		gm.SetCurScene(30);
		gm.SetCurSceneTX("s30_guizi1");
		// Scene and close-up are kept per level. Level 6 reads the defaults, 27 and "", and going
		// back to 5 gives back 30 and s30_guizi1.
		gm.SetCurLevel(6);
		Assert.Equal(27, gm.GetCurScene());
		Assert.Equal("", gm.GetCurSceneTX());
		gm.SetCurLevel(5);
		Assert.Equal(30, gm.GetCurScene());
		Assert.Equal("s30_guizi1", gm.GetCurSceneTX());
	}

	[Fact]
	public void OldHudSlidesItsBarsAndKeepsItemsAcrossScenes()
	{
		StartLevel(11);
		// The old HUD prefab is added beside the live HUD, so its bar is read through its own
		// transform.
		var hud = Object.Instantiate(Resources.Load<GameObject>("game11/oldHud"), Find("Canvas_ui/Root").transform, false);
		var old = hud.GetComponent<HomeuiManager>();
		const string H = "Canvas_ui/Root/oldHud(Clone)";
		// shouqi slides the bar to -550. The settings button then hides itself and brings the bar
		// back to -35.
		Click(H + "/mask/root/shouqi");
		Engine.Run(0.5f);
		Assert.Equal(-550f, hud.transform.Find("mask/root").localPosition.x);
		Click(H + "/Button_setting");
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find(H + "/Button_setting"));
		Assert.Equal(-35f, hud.transform.Find("mask/root").localPosition.x);
		Click(H + "/beibao");
		Engine.Run(0.5f);
		Find(H + "/itemRoot/huiqu");
		Click(H + "/openBeibao");
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find(H + "/itemRoot"));
		Find(H + "/beibao");

		var coin = Find(S27 + "/getItemRoot/g11_coin").transform;
		// With true, the item goes to the don't-destroy inventory; without it, to the Inventory
		// preference. After the 1.1 s flight, both are in the scene's list.
		old.GetItem(coin, "g11_coin", true);
		old.GetItem(coin, "g11_key");
		Assert.Equal("g11_coin", GameInfoDataManager.GetInstance().GetAllDontDestoryInventory());
		Assert.Equal("g11_key", PlayerPrefs.GetString("Inventory"));
		Engine.Run(1.1f);
		Assert.Equal(new[] { "g11_coin", "g11_key" }, Scene.itemList);
		// addItem only fills bar slots. deleItem empties one after a tick and also clears it from
		// the Inventory preference.
		old.addItem("g11_coin");
		old.addItem("g11_key");
		Assert.Equal("g11_coin,g11_key", Bar(hud.transform));
		old.deleItem("g11_key");
		Engine.Tick();
		Assert.Equal("g11_coin", Bar(hud.transform));
		Assert.Equal("", PlayerPrefs.GetString("Inventory"));

		// Reloading the level keeps the don't-destroy inventory, and a fresh old HUD can delete
		// from it.
		GameManager.GetInstance().loadLevel(11);
		Engine.Run(1.2f);
		Find(S27);
		Assert.Equal("g11_coin", GameInfoDataManager.GetInstance().GetAllDontDestoryInventory());
		old = Object.Instantiate(Resources.Load<GameObject>("game11/oldHud"), Find("Canvas_ui/Root").transform, false).GetComponent<HomeuiManager>();
		old.addItem("g11_coin");
		old.deleItem("g11_coin");
		Assert.Equal("", GameInfoDataManager.GetInstance().GetAllDontDestoryInventory());
		// A rebuild from the scene's list leaves one slot an item, and the height follows it.
		old.addItem("g11_key");
		// The rebuild uses the scene's list of coin and key, so the key added by hand is not shown
		// twice.
		old.updataItemList();
		Engine.Tick();
		Assert.Equal("g11_coin,g11_key", Bar(old.transform));
		old.addItem("g11_rope");
		// Three slots give a height of 94 * 3 + 10 = 292, with no width.
		Assert.Equal(new Vector2(0, 94 * 3 + 10), old.transform.Find("itemRoot/root/Viewport/root").GetComponent<RectTransform>().sizeDelta);
		Assert.Empty(Engine.Exceptions);
	}
}
