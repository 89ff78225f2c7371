// Stand-in for the WeChat/Alipay pay SDK (WX_ZFB_PayManager and its pay panel WX_ZFB_payPanel): there is
// no payment service here. The panel names what would be bought and answers unpaid: its close button sends
// the registered fail method ("支付取消") to the registered GameObject. Nothing here ever sends the success
// method: only a test's own call may report a purchase as paid.
using UnityEngine;
using UnityEngine.UI;

public class WX_ZFB_PayManager {
	static WX_ZFB_PayManager instance;

	public string Version = "1.0";
	public string NewVersion = "1.0";
	public string updataURL = "";

	public GameObject payObject { get; private set; }
	public string successMethod { get; private set; }
	public string failMethod { get; private set; }

	static WX_ZFB_PayManager() {
		Engine.ResetHooks += () => instance = null;
	}

	public static WX_ZFB_PayManager GetInstance() {
		if(instance == null) {
			instance = new WX_ZFB_PayManager();
		}
		return instance;
	}

	public void UsePayManager(GameObject payObject, string successMethod, string failMethod) {
		this.payObject = payObject;
		this.successMethod = successMethod;
		this.failMethod = failMethod;
	}

	internal void payFailed(string info) {
		if(payObject != null) {
			payObject.SendMessage(failMethod, info);
		}
	}
}

public class WX_ZFB_payPanel : MonoBehaviour {
	Text infoText;

	void Awake() {
		infoText = transform.Find("root/info").GetComponent<Text>();
		transform.Find("root/close").GetComponent<Button>().onClick.AddListener(close);
	}

	public void SetpayItem(string productName) {
		infoText.text = productName + "\n没有可用的支付服务";
	}

	void close() {
		WX_ZFB_PayManager.GetInstance().payFailed("支付取消");
		Destroy(gameObject);
	}
}
