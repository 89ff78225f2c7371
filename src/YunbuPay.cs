/*
 * Talks to an Android Java SDK: init gets the SDK's static instance, marks the store ready and
 * only then calls initSdk. Purchases are requested by numeric id. Results come back as JSON with
 * orderID and productId, which OnBuy maps back to a product key.
 */
using UnityEngine;

public class YunbuPay : PayBase {
	string sdkClase = "com.rentador.yunbuSDK.YunbuPay";
	AndroidJavaClass jc;
	AndroidJavaObject currentActivity;

	public override void init() {
		jc = new AndroidJavaClass(sdkClase);
		currentActivity = jc.CallStatic<AndroidJavaObject>("instance");
		initFinish();
		currentActivity.Call("initSdk");
	}

	int getProductID(string productName) {
		// Ids 1 to 5 pair with getProductName below, so GOLD30 maps to 3 and 3 maps back to
		// GOLD30; an unknown key gives 0.
		switch(productName) {
			case PayManager.ADS:
			return 1;
			case PayManager.ALLTIP:
			return 2;
			case PayManager.GOLD30:
			return 3;
			case PayManager.FRISTPAY:
			return 4;
			case PayManager.GAMEPASS:
			return 5;
			default:
			return 0;
		}
	}

	string getProductName(int id) {
		switch(id) {
			case 1:
			return PayManager.ADS;
			case 2:
			return PayManager.ALLTIP;
			case 3:
			return PayManager.GOLD30;
			case 4:
			return PayManager.FRISTPAY;
			case 5:
			return PayManager.GAMEPASS;
			default:
			return "";
		}
	}

	public override void Buyproduct(string productName) {
		print("buy");
		// All three arguments reach Java as strings, e.g. GOLD30 sends "3", its productBoby text
		// and "6".
		currentActivity.Call("buyproduct", getProductID(productName) + "", PayManager.productBoby[productName], PayManager.productPrice[productName] + "");
	}

	public override void OnBuy(string productName) {
		ybConfig node = ybConfig.CreateFromJSON(productName);
		print("con.orderID =" + node.orderID);
		print("con.productId =" + node.productId);
		productName = node.productId;
		// int.Parse throws FormatException on non-numeric text, and an id outside 1 to 5 maps to
		// "", which makes the productBoby lookup throw KeyNotFoundException.
		int changeproductName = int.Parse(productName);

		GameManager.GetInstance().showMessage("恭喜", "商品<" + PayManager.productBoby[getProductName(changeproductName)] + ">购买成功，感谢您的支持！");
		base.OnBuy(getProductName(changeproductName));
	}

	public void payOtherFail(string productName) {
		ybConfig node = ybConfig.CreateFromJSON(productName);
		print("con.orderID =" + node.orderID);
		print("con.productId =" + node.productId);
		base.payFail(node.productId);
	}

	public void payFail(string productName) {
		ybConfig node = ybConfig.CreateFromJSON(productName);
		print("con.orderID =" + node.orderID);
		print("con.productId =" + node.productId);
		// The JSON here is only logged; the fixed cancel text makes PayManager also open the SD
		// panel.
		base.payFail("支付取消");
	}


	public void QuitGame(string info) {
		Application.Quit();
	}
}
public class ybConfig {
	public int orderID;
	public string productId;

	public static ybConfig CreateFromJSON(string jsonString) {
		return JsonUtility.FromJson<ybConfig>(jsonString);
	}
}
