/*
 * Uses Unity IAP. init registers five products and starts asynchronous initialization with this
 * object as the listener, and OnInitialized stores the controller and marks the store ready.
 * Purchases then go through the controller, and ProcessPurchase grants each one through OnBuy.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class unityPay : PayBase, IStoreListener {

	public IStoreController controller;
	public IExtensionProvider extensions;
	public override void init() {
		print("unityPay--init()");
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(PayManager.ADS, ProductType.NonConsumable);
		builder.AddProduct(PayManager.ALLTIP, ProductType.NonConsumable);
		builder.AddProduct(PayManager.FRISTPAY, ProductType.NonConsumable);
		builder.AddProduct(PayManager.GAMEPASS, ProductType.NonConsumable);
		// GOLD30 is the only consumable, so it can be bought again; the other four are registered
		// as one-time purchases.
		builder.AddProduct(PayManager.GOLD30, ProductType.Consumable);

		UnityPurchasing.Initialize(this, builder);
	}

	public override void Buyproduct(string productName) {
		if(!PayManager.initFinish) {
			GameManager.GetInstance().showMessage("Failed", "Store not ready");
			GameObject.Find("GameManager").SendMessage("closeWaiting");
			return;
		}

		controller.InitiatePurchase(productName);
	}

	public override string GetPrice(string productName) {
		// controller is set only in OnInitialized, so a call made before initialization throws; an
		// unmatched id or a null price string gives "".
		Product[] items = controller.products.all;

		foreach(var i in items) {
			if(i.definition.id == productName) {
				return i.metadata.localizedPriceString ?? "";
			}
		}
		return "";
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		print("OnInitialized--ok");
		initFinish();
		this.controller = controller;
		this.extensions = extensions;
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		OnBuy(e.purchasedProduct.definition.id);
		// Returning Complete tells Unity IAP that the purchase has been fully handled.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
		GameObject.Find("GameManager").SendMessage("Failed");
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("Initialize Faild");
	}

	public override void Restore() {
		if(!PayManager.initFinish) {
			GameObject.Find("GameManager").SendMessage("closeWaiting");
			return;
		}
	}
}
