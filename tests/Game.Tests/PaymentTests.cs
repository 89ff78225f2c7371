/*
 * Simulates the payment SDK's answers. SdkSays sends a method by name to the object the game
 * registered with WX_ZFB_PayManager, then runs a tenth of a second. The tests check what each
 * product grants and keeps across Restart, and how failures and cancels are shown. They also swap
 * in the unityPay, HuaweiPay and YunbuPay back ends with Use. Each back end must call its SDK,
 * grant nothing on an unpaid answer and grant coins on its success call.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PaymentTests : GameTest
{
	const string Msg = "Canvas_ui/Root/messageBox(Clone)";
	const string Waiting = "Canvas_ui/Root/waiting(Clone)";
	static GameManager Game { get { return GameManager.GetInstance(); } }
	static WX_ZFB_PayManager Sdk { get { return WX_ZFB_PayManager.GetInstance(); } }

	static void CloseMessage() { if (GameObject.Find(Msg) != null) Click(Msg + "/root/ok"); }

	/// <summary>The WeChat/Alipay SDK answers: its registered method on its registered object.</summary>
	static void SdkSays(string method, string arg) { Sdk.payObject.SendMessage(method, arg); Engine.Run(0.1f); }

	[Fact]
	public void EachProductGrantsWhatItNamesWhenTheSdkReportsItPaid()
	{
		// The help page count of 3 set here is what lets the all-tips purchase below cover three
		// pages.
		HintTests.NewHelpProcess();
		StartLevel(14);
		Game.showWaiting(30);
		// The coin pack closes the waiting panel and takes the gold from 20 to 55.
		SdkSays(Sdk.successMethod, "kbyl_coins30");
		Assert.Null(GameObject.Find(Waiting));
		Assert.Equal("商品<30个金币>购买成功，感谢您的支持！", TextAt(Msg + "/root/message"));
		Assert.Equal("X55", TextAt("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text"));
		CloseMessage();
		Game.showStore();
		// The first-pay pack takes the gold from 55 to 70 and the hints to 6.
		SdkSays(Sdk.successMethod, "kbyl_fristpay");
		Assert.Equal(70, Game.getGoldCount());
		Assert.Equal(6, Game.getTipsCount());
		Find("Canvas_ui/Root/storePanel(Clone)/firstPayEd");
		CloseMessage();
		SdkSays(Sdk.successMethod, "kbyl_ads");
		Assert.Null(GameObject.Find("Canvas_ui/Root/uiPanel/Button_removeAD"));
		CloseMessage();
		SdkSays(Sdk.successMethod, "kbyl_alltips");
		// All tips buys every page, and the help panel opens at 1/3.
		Assert.Equal(new[] { 1, 2, 3 }, Game.buyPageCount);
		Assert.Equal("1/3", TextAt("Canvas_ui/Root/helpPanel(Clone)/root/jd/Text"));
		GameManager.xiaoGame = "s14_g1";
		// The skip stores a flag under xiaoGamePass plus the current xiaoGame name and leaves the
		// hints at 6.
		SdkSays(Sdk.successMethod, "kbyl_gamepass");
		Assert.Equal(1, PlayerPrefs.GetInt("xiaoGamePasss14_g1"));
		Assert.Equal(6, Game.getTipsCount());
		Restart();
		// After Restart the gold and the firstPay, ads and allTip flags are still stored.
		Assert.Equal(new[] { 70, 1, 1, 1 }, new[] { Game.getGoldCount(), PlayerPrefs.GetInt("firstPay"), PlayerPrefs.GetInt("ads"), PlayerPrefs.GetInt("allTip") });
	}

	[Fact]
	public void AFailureClosesWaitingAndShowsItsMessageAndOnlyACancelOffersTheAdPanel()
	{
		StartLevel(14);
		Game.showWaiting(30);
		SdkSays(Sdk.failMethod, "网络错误");
		Assert.Null(GameObject.Find(Waiting));
		Assert.Equal("网络错误", TextAt(Msg + "/root/message"));
		Assert.Null(GameObject.Find("Canvas_ui/Root/ADPanel(Clone)"));
		CloseMessage();
		// Only this cancel text brings up the ad panel, and the gold stays at 20.
		SdkSays(Sdk.failMethod, "支付取消");
		Find("Canvas_ui/Root/ADPanel(Clone)");
		Assert.Equal(20, Game.getGoldCount());
	}

	static T Use<T>() where T : PayBase
	{
		// The back end's singleton becomes the pay manager's paybase and is initialised before any
		// purchase.
		var pay = global::GetInstance<T>.Instance();
		GameManager.payManager.paybase = pay;
		pay.init();
		return pay;
	}

	/// <summary>Buys 30 coins; the back-end answers unpaid: no coins, waiting panel gone.</summary>
	static void BuyUnpaid(int gold, Action answer)
	{
		Game.BuyProduct("kbyl_coins30");
		Engine.Run(0.1f);
		// The answer runs between frames as the back end's unpaid reply.
		answer();
		Engine.Run(0.1f);
		Assert.Null(GameObject.Find(Waiting));
		Assert.Equal(gold, Game.getGoldCount());
		CloseMessage();
	}

	[Fact]
	public void EachPaymentBackEndReachesItsSdkAnswersUnpaidAndGrantsOnTheSdksSuccessCall()
	{
		StartLevel(14);
		BuyUnpaid(20, () => Click("Canvas_ui/Root/WX_ZFB_payPanel(Clone)/root/close"));
		SdkSays(Sdk.successMethod, "kbyl_coins30");
		Assert.Equal(55, Game.getGoldCount());

		var unity = Use<unityPay>();
		BuyUnpaid(55, () => { });
		// unityPay grants 35 coins when ProcessPurchase receives the matching product from its
		// controller.
		unity.ProcessPurchase(new PurchaseEventArgs(Array.Find(unity.controller.products.all, p => p.definition.id == "kbyl_coins30")));
		Assert.Equal(90, Game.getGoldCount());

		var huawei = Use<HuaweiPay>();
		BuyUnpaid(90, () => huawei.SendMessage("payFail", "支付取消"));
		// AndroidJavaObject.calls records each Java call; HuaweiPay buys product 100.
		Assert.Equal(new[] { "com.rentador.kbyl.HuaweiPay.instance()", "com.rentador.kbyl.HuaweiPay.initSdk()", "com.rentador.kbyl.HuaweiPay.Buyproduct(100)" }, AndroidJavaObject.calls);
		huawei.SendMessage("OnBuy", "kbyl_coins30");
		Assert.Equal(125, Game.getGoldCount());

		var yunbu = Use<YunbuPay>();
		const string order = "{\"orderID\":7,\"productId\":\"3\"}";
		BuyUnpaid(125, () => yunbu.SendMessage("payFail", order));
		// The list keeps growing across back ends, so YunbuPay's two calls are read from position
		// 4 on.
		Assert.Equal("com.rentador.yunbuSDK.YunbuPay.initSdk() com.rentador.yunbuSDK.YunbuPay.buyproduct(3,30个金币,6)", string.Join(" ", AndroidJavaObject.calls.GetRange(4, 2)));
		yunbu.SendMessage("OnBuy", order);
		Assert.Equal(160, Game.getGoldCount());
		Assert.Empty(Engine.Exceptions);
	}
}
