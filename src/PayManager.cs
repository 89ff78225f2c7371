/*
 * Holds the product catalogue in static tables and sits between the game and a store back end.
 * Start fills the tables, then picks ZFB_WXPay as paybase and initializes it. Buyproduct hands a
 * request to paybase, and the back end reports success through PayBase.OnBuy back to OnBuy here,
 * which applies the product's effect; failures come back through payFail.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class PayManager : MonoBehaviour {
	public static bool initFinish;
	public const string ADS = "kbyl_ads"; //原始名kbyl_ads
	public const string ALLTIP = "kbyl_alltips"; //原始名kbyl_alltips
	public const string GOLD30 = "kbyl_coins30"; //原始名kbyl_coins30
	public const string FRISTPAY = "kbyl_fristpay"; //原始名kbyl_fristpay
	public const string GAMEPASS = "kbyl_gamepass";//原始名kbyl_gamepass


	private string orldID = "";
	public PayBase paybase;

	/// <summary>
	/// These tables are keyed by the product constants above, and the back ends read prices and
	/// description text from them.
	/// </summary>
	public static Dictionary<string, float> productPrice = new Dictionary<string, float>();
	public static Dictionary<string, string> productBoby = new Dictionary<string, string>();
	public static Dictionary<string, int> GoldS = new Dictionary<string, int>();

	// Use this for initialization
	void Start() {
		// Dictionary.Add throws ArgumentException on a repeated key, and the tables are static, so
		// this must run only once per process; a second PayManager reaching Start would throw
		// here.
		initproductInfo();
		paybase = GetInstance<ZFB_WXPay>.Instance();
		paybase.init();
	}

	void initproductInfo() {
		productPrice.Add(ADS, 1);
		productPrice.Add(ALLTIP, 25);
		productPrice.Add(GOLD30, 6);
		productPrice.Add(GAMEPASS, 1);
		productPrice.Add(FRISTPAY, 1);

		productBoby.Add(ADS, "去除游戏内广告");
		productBoby.Add(ALLTIP, "所有关卡全部提示");
		productBoby.Add(GOLD30, "30个金币");
		productBoby.Add(GAMEPASS, "跳过一个小游戏");
		productBoby.Add(FRISTPAY, "一元首充");

		GoldS.Add(ADS, 0);
		GoldS.Add(ALLTIP, 0);
		GoldS.Add(GOLD30, 30);
		GoldS.Add(GAMEPASS, 0);
		GoldS.Add(FRISTPAY, 15);
	}

	// Update is called once per frame
	void Update() {
	}

	public static string GetProductName(int level) {
		string prod = "";
		return prod;
	}


	public void payFail(string info) {
		GameObject.Find("GameManager").SendMessage("Failed");
		GameManager.GetInstance().showMessage("提示", info);
		// This is the exact literal that YunbuPay.payFail passes, so only that cancel path also
		// opens the SD panel.
		if(info == "支付取消") {
			GameManager.GetInstance().showSDPanel();
		}
	}

	public string GetPrice(string productName) {
		return paybase.GetPrice(productName);
	}

	public void Buyproduct(string productName) {
		// In debug mode the product is granted at once through paybase.OnBuy and payment is
		// skipped; the subclass back ends also show their success message on this path.
		if(GameManager.isDbug) {
			paybase.OnBuy(productName);
			return;
		}
		paybase.Buyproduct(productName);
	}

	public void OnBuy(string productName) {
		GameObject.Find("GameManager").SendMessage("closeWaiting");
		switch(productName) {
			case ALLTIP:
				GameManager.GetInstance().RestoreAds();
				PlayerPrefs.SetInt("allTip", 1);
				if(homePanel.instance == null) {
					GameObject.Find("GameManager").SendMessage("Buyhelp");
				}
				GameManager.GetInstance().SetbuyPageCount();
				break;
			case ADS:
				PlayerPrefs.SetInt("ads", 1);
				GameManager.GetInstance().deleADS();
				GameObject.Find("GameManager").SendMessage("RestoreAds");
				if(NowShowADPanel.instance != null) {
					NowShowADPanel.instance.close();
				}
				break;
			case GOLD30:
				GameManager.GetInstance().setGoldCount(35);
				if(helpPanel.instance != null) {
					helpPanel.instance.upDataGoldShow();
				}
				break;
			case FRISTPAY:
				GameManager.GetInstance().setGoldCount(15);
				GameManager.GetInstance().ChangeTipsCount(1);
				PlayerPrefs.SetInt("firstPay", 1);
				if(storePanel.instances != null) {
					storePanel.instances.heidFirstBuy();
				}
				break;
			case GAMEPASS:
				// A pass applies only while a mini game is pending. Its name gets a saved
				// PlayerPrefs flag, and its baseGuizi is opened if the object still exists. Both
				// fields are then cleared, so a repeat purchase has no effect.
				if(GameManager.xiaoGame != "") {
					PlayerPrefs.SetInt("xiaoGamePass" + GameManager.xiaoGame, 1);
					if(GameManager.xiaoGameTR) {
						GameManager.xiaoGameTR.GetComponent<baseGuizi>().onOpen();
					}
					GameManager.xiaoGame = "";
					GameManager.xiaoGameTR = null;
				}
				break;
			default:
			break;
		}
	}

	public void Restore() {
		paybase.Restore();
	}
}
