/*
 * Opens every public prefab the code loads by name, plus the two help panels, under Canvas_ui/Root
 * on level 1. It then runs one second of frames so their scripts start. A load returning null
 * fails with the prefab's name, and any exception fails the test.
 */
using UnityEngine;
using Xunit;

public class PrefabTests : GameTest
{
	[Fact]
	public void EveryPanelTheCodeNamesOpensAndWakesWithoutError()
	{
		StartLevel(1);
		var root = GameObject.Find("Canvas_ui/Root").transform;
		foreach (var name in ("ADPanel BuyTip CJPanel DSPanel FirstPayPanel FristEnterPanel InAdPanel NoNetPanel PJPanel UpdataSJ WX_ZFB_payPanel " +
			"aboutPanel deadheiping gotoChina jihuomaPanel lookADPanel messageBox messageBoxHaveCB moreGamePanel reData reStartGame selePanel " +
			"setingPanel sharePanel shopPanel sleepPanel storePanel talkPanel tipPanel tipPanel_new voicePanel waiting").Split(' '))
			Assert.True(PanelManager.GetInstance().LoadOther("Prefabs/public/" + name, root) != null, name);
		Assert.True(PanelManager.GetInstance().LoadOther("help/helpPanel", root) != null);
		Assert.True(PanelManager.GetInstance().LoadOther("help/helpPanel_buy", root) != null);
		Engine.Run(1f);
		Assert.Empty(Engine.Exceptions);
	}
}
