/*
 * Runs one level's game scene: it opens the scene's first panel on load, restores the saved
 * inventory, and keeps the item list, the selected object and a registry of shared objects that
 * other scripts reach through the static instance. Panels open through showPanel, which maps some
 * names to numbered variants from PlayerPrefs and loads them from the current level's scene
 * folder. A one-second repeating counter enables an interstitial ad, and the next showPanel call
 * shows it and restarts the count. Item pickups, uses and combinations update itemList and forward
 * to uiManager, and combinations also update the saved inventory.
 */
using System.Collections;
using System.Collections.Generic;
using Ads;
using UnityEngine;

public class gameSceneManager : MonoBehaviour
{
	public static gameSceneManager instance;

	public int cruLevel = 1;

	/// <summary>
	/// 场景UI
	/// </summary>
	public Transform uiRoot;

	/// <summary>
	/// 功能按钮界面
	/// </summary>
	public GameObject UIPanel;

	//鼠标选中的物体
	private GameObject seleOBJ;
	//物品显示的界面
	private GameObject itemShowPanel;

	/// <summary>
	/// 道具集合
	/// </summary>
	public List<string> itemList = new List<string>();
	//储存的需要随机的数组<场景名字，随机字段名>
	public Dictionary<string, string> RandomOPLIst = new Dictionary<string, string>();
	//全局对象
	public Dictionary<string, GameObject> GlobalOBJ = new Dictionary<string, GameObject>();
	/// <summary>
	/// Saved panel name from GetCurSceneTX; Start reopens it over the scene panel when it is
	/// non-empty and does not contain "scene".
	/// </summary>
	string nowTX = "";
	/// <summary>
	/// Id of the first-pay timer; 0 means no timer was added, otherwise OnDestroy cancels it.
	/// </summary>
	private int timer_showFristPanel;

	public int showInterstitialTime;
	bool canShowInterstitial;
	int nowTime;
	void Awake ()
	{
		// Panels listed here open as numbered variants: changeName appends the PlayerPrefs int
		// stored under the mapped key. The list is filled before the showPanel call below, so the
		// first panel already resolves to its variant.
		RandomOPLIst.Add("s13_guizi2","rundom_numb");
		RandomOPLIst.Add("Event_g1_chuanzhanrj","rundom_numb");
		RandomOPLIst.Add("s26_guizi2","rundom_numb_1");
		instance = this;
		StartCoroutine(playMainMusic());
		if (GameManager.cur_level != 122)
		{
			string sceneName = "scene" + GameManager.GetInstance().GetCurScene();
			nowTX = GameManager.GetInstance().GetCurSceneTX();
			showPanel(sceneName);
			GameManager.GetInstance().loadOver();
		}
	}

	void Start()
	{
		//插屏广告计时
		InvokeRepeating("showInterstitialTimer",0,1);
		// The first-pay offer is scheduled only while it has been shown at most 3 times and the
		// firstPay pref is still 0.
		if (GameManager.GetInstance().showCount_fristPayPanel<=3 && PlayerPrefs.GetInt("firstPay")==0)
		{
			timer_showFristPanel = timerManager.GetInstance().addTimer(300, (int timerID, object userData) =>
			{
				GameManager.GetInstance().showFristPay();
			});
		}
		
		//找数据库 看道具有没有
		ArrayList list = SQLManager.GetInstance().GetInventory();
		for (int i = 0; i < list.Count; i++)
		{
			// Empty inventory entries are skipped, so they never reach itemList or the UI.
			if ((string)list[i]!="")
			{
				itemList.Add((string)list[i]);
				uiManager.instance.initAddItem((string)list[i]);
			}
		}
		if (!nowTX.Contains("scene")&& nowTX!="")
		{
			// Names containing "Event" open without hiding the scene panel; other names hide it
			// and are opened with aotodestory false.
			if (nowTX.Contains("Event"))
			{
				showPanel(nowTX,false);
			}
			else
			{
				showPanel(nowTX,true,false);
			}
		}
	}
	public void showInterstitialTimer()
	{
		// Counts one per call from 0. With showInterstitialTime 3, the calls at 0, 1 and 2 seconds
		// raise nowTime to 3, and the call at 3 seconds enables the ad. CancelInvoke stops every
		// Invoke on this component.
		if (nowTime == showInterstitialTime)
		{
			canShowInterstitial = true;
			CancelInvoke();
		}
		else
		{
			nowTime++;
		}
	}

	IEnumerator playMainMusic()
	{
		yield return new WaitForSeconds(1);
		audioManager.GetInstance().PlayMainMuisc("music/mainMusic");
	}

	/// <summary>
	/// 添加全局的物体
	/// </summary>
	/// <param name="keyName">KEY</param>
	/// <param name="obj">物体</param>
	public void registerGlobalOBJ(string keyName,GameObject obj)
	{
		// A duplicate key replaces the stored object instead of throwing as Dictionary.Add would.
		if (GlobalOBJ.ContainsKey(keyName))
		{
			print("已经存在相同KEY,已经替换");
			GlobalOBJ[keyName] = obj;
		}
		else
		{
			GlobalOBJ.Add(keyName,obj);
		}
	}
	/// <summary>
	/// 获取全局的物体
	/// </summary>
	/// <param name="keyName"></param>
	/// <returns></returns>
	public GameObject FindGlobalOBJ(string keyName)
	{
		// Returns null for a missing key and also for an entry whose object has been destroyed,
		// because Unity objects compare equal to null after Destroy.
		if (GlobalOBJ.ContainsKey(keyName) && GlobalOBJ[keyName] != null)
		{
			return GlobalOBJ[keyName];
		}
		return null;
	}

    private void OnDestroy()
    {
		GameManager.GetInstance().levelGameScene();
		if (timer_showFristPanel!=0)
		{
			timerManager.GetInstance().cancelTimer(timer_showFristPanel);
		}
    }

    //捡起道具
    public void getItem(string name)
	{
		audioManager.GetInstance().PlaySoundEffect("music/getItem");
		itemList.Add(name);
		uiManager.instance.addItem(name);
	}
	//捡起道具
	public void getItem(string name,bool noSound)
	{
		itemList.Add(name);
		uiManager.instance.addItem(name);
	}
	/// <summary>
	/// 获取道具
	/// </summary>
	/// <param name="item">物品</param>
	/// <param name="itemName">物品名字</param>
	/// <param name="dontDestoryItemByLoad">dontDestoryItemByLoad</param>
	/// <param name="useTimes">使用次数</param>
	public void getItem(Transform item, string itemName, bool dontDestoryItemByLoad = false, int useTimes = 1)
	{
		if (!uiManager.instance)
		{
			print("请初始化uiManager！");
			return;
		}
		// uiManager.GetItem ends in getItem(itemName), which adds the name to itemList.
		uiManager.instance.GetItem(item, itemName, dontDestoryItemByLoad, useTimes);
	}

	private string changeName(string name)
	{
		if (RandomOPLIst.ContainsKey(name))
		{
			// Example: "s26_guizi2" with rundom_numb_1 set to 2 becomes "s26_guizi2_2". An unset
			// pref gives "_0", and names not in the list pass through unchanged.
			return name + "_" + PlayerPrefs.GetInt(RandomOPLIst[name]);
		}
		return name;
	}
	/// <summary>
	/// 打开页面
	/// </summary>
	/// <param name="panelName">页面名字</param>
	/// <param name="heidLastPanel">是否隐藏之前页面</param>
	/// <param name="aotodestory">自动销毁，是否把新面板添加到面板队列</param>
	public GameObject showPanel(string panelName, bool heidLastPanel = true,bool aotodestory = true)
	{
		// An enabled interstitial is used on the next panel open unless the ads pref is 1. In that
		// case the flag stays set and the counter stays stopped.
		if (canShowInterstitial && PlayerPrefs.GetInt("ads") != 1)
		{
			canShowInterstitial = false;
			nowTime = 0;
			InvokeRepeating("showInterstitialTimer",0,1);
			AdvertisementManager.Instance.ShowInterstitial();
		}

		// Panels load from "game" + cur_level + "/scene/", for example "game5/scene/" for level 5,
		// using the resolved variant name.
		return PanelManager.GetInstance().Load("game"+GameManager.cur_level+"/scene/",changeName(panelName),heidLastPanel,aotodestory);
	}
	public void lastPanel(bool showInit = false , bool dele = false) {
		PanelManager.GetInstance().lastPanel(showInit,dele);
	}
	public void heidPanel( bool dele = false) {
		PanelManager.GetInstance().heidPanel(dele);
	}
	public GameObject GetSelectOBJ()
	{
		return seleOBJ;
	}
	public void onMagnifierClick()
	{
		if (seleOBJ!=null)
		{
			lookItem();
		}
	}
	void lookItem()
	{
		if (itemShowPanel == null)
		{
			itemShowPanel = showPanel("itemShow");
			itemShowPanel.gameObject.SendMessage("showItem",seleOBJ.name);
		}
		if (itemShowPanel != null)
		{
			itemShowPanel.gameObject.SendMessage("showItem",seleOBJ.name);
		}
	}
	/// <summary>
	/// use物体
	/// </summary>
	/// <param name="name"></param>
	/// <param name="playSound"></param>
	public void useItem(string name,bool playSound = true)
	{
		if (playSound)
		{
			audioManager.GetInstance().PlaySoundEffect("music/useItem");
		}
		onSelectItem(null);
		//判断道具个数是否为1
		if (SQLManager.GetInstance().GetItemCount(name)==1)
		{
			// itemList keeps the name while the saved count is above 1. The count is read before
			// uiManager.deleItem runs, and List.Remove drops only the first matching entry.
			itemList.Remove(name);
		}
		uiManager.instance.deleItem(name);
	}
	/// <summary>
	/// 选择物体
	/// </summary>
	public void onSelectItem(GameObject go)
	{
		seleOBJ = go;
	}
	/// <summary>
	/// 合成物体
	/// </summary>
	/// <param name="item1">物体1</param>
	/// <param name="item2">物体2</param>
	/// <param name="finallyItem">合成后物体</param>
	public void composeItem(string item1,string item2,string finallyItem)
	{
		itemList.Add(finallyItem);
		itemList.Remove(item1);
		itemList.Remove(item2);
		// The saved inventory follows, so the composed item can be used and comes back after a
		// restart.
		SQLManager.GetInstance().UseItem(item1);
		SQLManager.GetInstance().UseItem(item2);
		SQLManager.GetInstance().AddItem(finallyItem);
		uiManager.instance.updataItemList();
	}
	/// <summary>
	/// 清空选择
	/// </summary>
	/// <param name="go"></param>
	public void ClearselectItem(GameObject go)
	{
		uiManager.instance.clearSeleObj(seleOBJ);
		onSelectItem(null);
	}
}
