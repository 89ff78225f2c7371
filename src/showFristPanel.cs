using UnityEngine;

/// <summary>
/// 检测是否是第一次购买 弹窗
/// </summary>
public class showFristPanel : baseGuizi {


	// Use this for initialization
	void Start () {
		// The first-pay panel appears while firstPay is 0. onOpen runs either way.
		if(PlayerPrefs.GetInt("firstPay",0) == 0)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/FirstPayPanel", uiManager.instance.transform);
        }   
        onOpen();
    }


}
