/*
 * Drives the main menu. Start looks up most buttons under root and registers every button with
 * EventInterface against the method name Click. It then picks a first-launch panel from
 * PlayerPrefs flags, sets the restore-purchase label on non-Chinese systems, starts the menu music
 * and shows the gold count. Click compares the pressed transform with the button fields in turn
 * and runs one action: it opens a panel under this transform through PanelManager or calls into
 * GameManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// JsonUtility fills the public fields by matching names, so a reply that lacks state or comment
/// leaves that field at 0.
/// </summary>
public class cofigInfo
{
    public int state;
    public int comment;
    public static cofigInfo CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<cofigInfo>(jsonString);
    }
}
public class homePanel : MonoBehaviour
{
    public static homePanel instance;
    #region 按钮组件
    /// <summary>
    /// Start does not look up start_btn, removeAd_btn, reBuy_btn, MoreGame_btn, dianZan_btn, root
    /// or text1, so they must be assigned in the Inspector. The first five are dereferenced during
    /// button registration.
    /// </summary>
    public Transform start_btn;
    public Transform removeAd_btn;
    public Transform reBuy_btn;
    public Transform MoreGame_btn;
    public Transform dianZan_btn;
    public Transform root;
    public Transform voice_btn;
    public Transform about_btn;
    public Transform shop_Btn;
    public Transform jieshao_btn;
    public Transform addGold_btn;
    public Transform DS_btn;
    public Transform reData_btn;
    public Transform feaceBook_btn;
    public Transform wb_btn;
    public Transform shareBtn;
    public Transform jihuoma_btn;
    public Text text1;
    public Text text2;
    public Text goldText;
    #endregion
    void Start()
    {
        instance = this;
        ad_SQL.GetInstance();
        PanelManager.GetInstance();
        // These paths are relative to this transform. Find returns null for a missing path, and
        // the registration below would then throw.
        voice_btn = transform.Find("root/voice_btn");
        shop_Btn = transform.Find("root/Store_btn");
        jieshao_btn = transform.Find("root/about_btn");
        addGold_btn = transform.Find("root/Gold/add");
        // goldText is only found here, so upDataGold works only after Start has run.
        goldText = transform.Find("root/Gold/Text").GetComponent<Text>();
        about_btn = transform.Find("root/about_btn");
        DS_btn = transform.Find("root/sport_btn");
        reData_btn = transform.Find("root/reData_btn");
        feaceBook_btn = transform.Find("root/feaceBook_btn");
        shareBtn = transform.Find("root/share_btn");
        wb_btn = transform.Find("root/wb_btn");
        jihuoma_btn = transform.Find("root/jihuoma_btn");
        // The sport button's label comes from otherInfo entry 24.
        DS_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(24);
        EventInterface.AddOnEvent(reData_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(start_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(removeAd_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(reBuy_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(MoreGame_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(dianZan_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(voice_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(shop_Btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(jieshao_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(addGold_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(about_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(DS_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(feaceBook_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(wb_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(shareBtn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(jihuoma_btn.gameObject, gameObject, "Click", "onClick");
        // The first launch shows FristEnterPanel and sets its flag. Only from the second launch on
        // can FirstPayPanel appear, and only while firstPay is still 0.
        if (PlayerPrefs.GetInt("showFristEnterPanel", 0) == 0)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/FristEnterPanel", transform);
            PlayerPrefs.SetInt("showFristEnterPanel", 1);
        }
       else  if (PlayerPrefs.GetInt("firstPay", 0) == 0)
        {

            PanelManager.GetInstance().LoadOther("Prefabs/public/FirstPayPanel", transform);
        }
        // Runs storeIsInitOk at once when GameManager's static flag shows the store finished
        // initializing before this panel started.
        if (GameManager.storeInitOk)
        {
            storeIsInitOk();
        }
        //检测当前语言
        string language = Application.systemLanguage.ToString();
        // Compares the enum names as strings. Any non-Chinese system gets the English restore
        // label, while Chinese systems keep whatever text text1 has in the scene.
        if (language != "ChineseSimplified" && language != "Chinese" && language != "ChineseTraditional")
        {
            text1.text = "Restore purchase";
        }
        StartCoroutine(playMainMusic());
        upDataGold();

    }
    /// <summary>
    /// Reads the count from GameManager on each call and shows it as plain text, so it must be
    /// called again after any change to the gold count.
    /// </summary>
    public void upDataGold()
    {
        goldText.text = GameManager.GetInstance().getGoldCount()+"";
    }
    void initInventory()
    {
        string str = GameInfoDataManager.GetInstance().GetAllDontDestoryInventory();
        MonoBehaviour.print(str);
        string[] info = str.Split(',');
        for (int i = 0; i < info.Length; i++)
        {
            if (info[i] != "")
            {
                uiManager.instance.initAddItem(info[i]);
            }
        }

    }

    /// <summary>
    /// Waits one second after Start before playing music/mainMusic.
    /// </summary>
    IEnumerator playMainMusic()
    {
        yield return new WaitForSeconds(1);
        audioManager.GetInstance().PlayMainMuisc("music/mainMusic");
    }
    #region 显示影藏
    /// <summary>
    /// show and hied toggle only root, which leaves this component and its button wiring active.
    /// </summary>
    public void show()
    {
        root.gameObject.SetActive(true);
    }
    public void hied()
    {
        root.gameObject.SetActive(false);
    }
    #endregion
    public void storeIsInitOk()
    {

    }
    public static bool isOpen;
    IEnumerator UploadConfig()
    {
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW("http://config.example/getgameinfo.php?gameid=" + GameManager.GameID);
        
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            MonoBehaviour.print(www.error);
            isOpen = false;
        }
        else
        {
            MonoBehaviour.print(www.text);
            cofigInfo config = cofigInfo.CreateFromJSON(www.text);
            MonoBehaviour.print(config.state);
            MonoBehaviour.print(config.comment);
            if (config.state == 1 && config.comment == 1)
            {
                isOpen = true;
            }

        }
    }
    void callbc(bool isOk)
    {
        if (isOk)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/moreGamePanel", transform);
        }
    }
    void OnDestroy()
    {

    }
    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="go"></param>
    public void Click(GameObject go)
    {

        // The click sound plays for every registered button, including a transform that matches no
        // branch below.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform tr = go.transform;
        // Branches are tested in order and each returns, so a transform held by two fields runs
        // only the first branch that matches it.
        if (tr == start_btn)
        {
            // A pass-over value of 1 opens the reStartGame panel instead of loading level 1.
            if (GameManager.GetInstance().GetIsPassOver() == 1)
            {
                PanelManager.GetInstance().LoadOther("Prefabs/public/reStartGame", transform);
                return;
            }
            GameManager.GetInstance().loadLevel(1);
            return;
        }
        // Starts a purchase of the product id kbyl_ads through GameManager.
        if (tr == removeAd_btn)
        {
            //点击内购
            GameManager.GetInstance().BuyProduct("kbyl_ads");

            return;
        }

        if (tr == MoreGame_btn)
        {
            GameManager.GetInstance().moGame();
            return;
        }
        if (tr == dianZan_btn)
        {
            GameManager.GetInstance().goToPJ();
            return;
        }
        if (tr == reBuy_btn)
        {
            // Restore goes through the static payManager rather than the GameManager instance.
            GameManager.payManager.Restore();
            return;
        }
        if (tr == voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", transform);
            return;
        }
        if (tr == about_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/aboutPanel", transform);
            return;
        }
        if (tr == shop_Btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", transform);
            return;
        }
        #region 增加金币
        // The add-gold button opens the same shopPanel as the store button.
        if (tr == addGold_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", transform);
            return;
        }
        #endregion
        #region 说明
        if (tr == jieshao_btn)
        {
            PlayerPrefs.DeleteAll(); return;
        }
        #endregion
        if (tr == DS_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/DSPanel", this.transform);
            return;
        }
        if (tr == reData_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/reData", this.transform);
            return;
        }
        if (tr == feaceBook_btn)
        {
            Application.OpenURL("https://www.facebook.com/examplestudio/");
            return;
        }
        if (tr == wb_btn) { GameManager.GetInstance().goToWB(); return; }
        if (tr == shareBtn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/sharePanel", transform);
            return;
        }
        if (tr == jihuoma_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/jihuomaPanel", transform);
            return;
        }
    }
}
