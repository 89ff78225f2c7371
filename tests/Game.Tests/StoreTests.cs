/*
 * Checks the level 14 store and the home shop: balances and prices, payment requests that end
 * unpaid, and coins traded for hints through the message box. Swap clicks a store button, reads
 * and dismisses the message, and returns it followed by the gold and tip labels. One string
 * therefore shows both the answer and the balances.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	const string Store = "Canvas_ui/Root/storePanel(Clone)";
	const string Msg = "Canvas_ui/Root/messageBox(Clone)";
	const string Pay = "Canvas_ui/Root/WX_ZFB_payPanel(Clone)";

	[Fact]
	public void StoreShowsBalancesAndPricesAndBuyingGoesToPaymentWhichAnswersUnpaid()
	{
		StartLevel(14);
		Click("Canvas_ui/Root/uiPanel/storeBtn");
		Engine.Run(0.1f);
		Assert.Equal("X 20", TextAt(Store + "/gold"));
		Assert.Equal("X 5", TextAt(Store + "/tips"));
		Assert.Equal("6 元", TextAt(Store + "/gold30/price"));
		Assert.Equal("25 元", TextAt(Store + "/allTip/price"));
		Click(Store + "/gold30");
		// Buying opens the payment panel directly, with no waiting panel. Closing it shows the
		// cancel message, and gold stays at 20.
		Assert.Null(GameObject.Find("Canvas_ui/Root/waiting(Clone)"));
		Assert.StartsWith("kbyl_coins30", TextAt(Pay + "/root/info"));
		Click(Pay + "/root/close");
		Assert.Null(GameObject.Find(Pay));
		Assert.Equal("支付取消", TextAt(Msg + "/root/message"));
		Assert.Equal("X 20", TextAt(Store + "/gold"));
		Click(Store + "/return");
		Assert.Null(GameObject.Find(Store));
	}

	static string Swap(string button)
	{
		Click(Store + button);
		string said = TextAt(Msg + "/root/message");
		Click(Msg + "/root/ok");
		return said + TextAt(Store + "/gold") + TextAt(Store + "/tips");
	}

	[Fact]
	public void CoinsSwapForHintsAt30_60_120AndAShortBalanceChangesNothing()
	{
		StartLevel(14);
		GameManager.GetInstance().showStore();
		Engine.Run(0.1f);
		Assert.Equal("金币不足！X 20X 5", Swap("/tip6"));
		// setGoldCount adds to the balance: 20 + 100 = 120. tip6 costs 30 for 6 hints, giving 90
		// and 11. tip13 costs 60 for 13, giving 30 and 24. tip30 would cost 120, so it is refused
		// and both balances stay as they are.
		GameManager.GetInstance().setGoldCount(100);
		Assert.Equal("购买成功！X 90X 11", Swap("/tip6"));
		// The HUD labels follow the store's balances.
		Assert.Equal("X90", TextAt("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text"));
		Assert.Equal("11", TextAt("Canvas_ui/Root/uiPanel/Button_help/Text"));
		Assert.Equal("购买成功！X 30X 24", Swap("/tip13"));
		Assert.Equal("金币不足！X 30X 24", Swap("/tip30"));
		Assert.Null(GameObject.Find(Msg));
	}

	[Fact]
	public void OtherStoresShowTheirTextsAndTheScrollingStoreTakesOnlyItsFirstClick()
	{
		Host.BuildScene("home");
		Engine.Run(0.2f);
		Click("Canvas_scene/home/root/Store_btn");
		const string Shop = "Canvas_scene/home/shopPanel(Clone)";
		Assert.Equal("Coin pack", TextAt(Shop + "/root/detil1"));
		Assert.Equal("", TextAt(Shop + "/root/gold_btn/Text"));
		Click(Shop + "/root/close");
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find(Shop));

		var panel = PanelManager.GetInstance().LoadOther("game14/storePanel1", Find("Canvas_ui/Root").transform);
		const string Rows = "Canvas_ui/Root/storePanel1(Clone)/root/Scroll View/Viewport/Content/";
		Assert.Equal("20", TextAt("Canvas_ui/Root/storePanel1(Clone)/root/gold"));
		Assert.Equal("6 元", TextAt(Rows + "gold1/price"));
		Assert.Equal("", TextAt(Rows + "gold2/price"));
		Assert.Equal("30 coins", TextAt(Rows + "gold1/itemName"));
		Assert.Equal("Tip:Coins never expire", TextAt("Canvas_ui/Root/storePanel1(Clone)/root/tip"));
		// Click returns true for both buttons. Yet the panel is gone after the first click, and
		// only one payment panel exists, for the first product.
		Assert.True(Engine.Click(Find(Rows + "gold1/buyBtn")));
		Assert.True(Engine.Click(Find(Rows + "allTip/buyBtn")));
		Engine.Run(0.1f);
		Assert.True(panel == null);
		Assert.Equal("kbyl_coins30\n没有可用的支付服务", TextAt(Pay + "/root/info"));
		Assert.Single(Engine.AllObjects(), o => o.name == "WX_ZFB_payPanel(Clone)");

		Click(Pay + "/root/close");
		PanelManager.GetInstance().LoadOther("game14/storePanel1", Find("Canvas_ui/Root").transform);
		// A reopened panel takes a click again and requests the first-pay product.
		Assert.True(Engine.Click(Find(Rows + "firstPay/buyBtn")));
		Engine.Run(0.1f);
		Assert.Equal("kbyl_fristpay\n没有可用的支付服务", TextAt(Pay + "/root/info"));
	}
}
