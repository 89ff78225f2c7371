/*
 * Bridges purchases to an Android Java class: init fetches its static instance, calls initSdk and
 * then marks the store ready, and OnBuy shows a success message before the shared grant.
 */
using UnityEngine;

public class HuaweiPay : PayBase {
	string sdkClase = "com.rentador.kbyl.HuaweiPay";
	AndroidJavaClass jc;
	AndroidJavaObject currentActivity;
	public override void init() {
		jc = new AndroidJavaClass(sdkClase);
		currentActivity = jc.CallStatic<AndroidJavaObject>("instance");
		currentActivity.Call("initSdk");
		initFinish();
	}


	public override void Buyproduct(string productName) {
		print("buy");
		currentActivity.Call("Buyproduct" ,"100");
	}

	public override void OnBuy(string productName) {
		GameManager.GetInstance().showMessage("恭喜", "商品<" + PayManager.productBoby[productName] + ">购买成功，感谢您的支持！");
		base.OnBuy(productName);
	}
}
