/*
 * Drives the store screen. Awake registers the panel as the static instance and shows the gold and
 * tip counts. It finds the buttons, sends all ten to onClick through NewEventInterface, and
 * subscribes changeGold and changeTips to GameManager so the counters refresh. onClick plays a
 * click sound and then does one of four things: it starts a paid purchase, restore or ad purchase
 * behind a waiting indicator, converts gold into tips, opens the ad panel, or closes this panel.
 * OnDestroy removes the subscriptions and clears the static instance.
 */
using UnityEngine;
using UnityEngine.UI;


public class storePanel : MonoBehaviour
{
    Transform goldBtn1, allTipBtn, root, scrollRoot, close_btn1, firstPayBtn, freeTip, firstPayEd;

    /// <summary>
    /// These are assigned in the Inspector rather than found in Awake, unlike the private
    /// transforms above.
    /// </summary>
    public Transform tip6, tip13, tip30, removeADBtn, ReStoreBtn;

    bool isClick = false;

    public Text myGold;
    public Text myTips;
    public Text fristPayPrice;
    public Text allTipPrice;
    public Text gold30Price;
    public Text adPrice;

    /// <summary>
    /// Refers to the live panel from Awake until OnDestroy, and is null before the first Awake and
    /// after OnDestroy.
    /// </summary>
    public static storePanel instances;

    void Awake()
    {
        instances = this;
        // These can run before the lookups below because myGold and myTips are Inspector fields
        // and need no Find.
        changeGold();
        changeTips();
        root = transform.Find("root");
        freeTip = transform.Find("lookVedio");
        // scrollRoot is the panel itself, so the product buttons are direct children of this
        // transform.
        scrollRoot = transform;
        goldBtn1 = scrollRoot.Find("gold30");
        allTipBtn = scrollRoot.Find("allTip");
        close_btn1 = transform.Find("return");
        firstPayBtn = scrollRoot.Find("firstPay");
        firstPayEd = scrollRoot.Find("firstPayEd");

        NewEventInterface.AddOnEvent(goldBtn1, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(allTipBtn, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(removeADBtn, onClick, "onClick");
        NewEventInterface.AddOnEvent(ReStoreBtn, onClick, "onClick");
        NewEventInterface.AddOnEvent(close_btn1, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(freeTip, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(firstPayBtn, onClick, "ButtononClick");

        NewEventInterface.AddOnEvent(tip6, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(tip13, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(tip30, onClick, "ButtononClick");

        // A stored firstPay of 1 marks the first-purchase pack as bought, so its button is swapped
        // for the bought marker.
        if (PlayerPrefs.GetInt("firstPay",0) == 1)
        {
            heidFirstBuy();
        }
        GameManager.GetInstance().AddEvent_gold(changeGold);
        GameManager.GetInstance().AddEvent_tip(changeTips);
        // Prices come from the pay manager only once the store has initialised; otherwise the four
        // price labels keep their prefab text.
        if (GameManager.storeInitOk)
        {
            fristPayPrice.text = GameManager.payManager.GetPrice("kbyl_fristpay");
            allTipPrice.text = GameManager.payManager.GetPrice("kbyl_alltips");
            gold30Price.text = GameManager.payManager.GetPrice("kbyl_coins30");
            adPrice.text = GameManager.payManager.GetPrice("kbyl_ads");         
        }
    }
    public void heidFirstBuy()
    {
        firstPayEd.gameObject.SetActive(true);
        firstPayBtn.gameObject.SetActive(false);
    }
    void changeGold()
    {
        myGold.text = "X " + GameManager.GetInstance().getGoldCount();
    }
    void changeTips()
    {
        myTips.text = "X " + GameManager.GetInstance().getTipsCount();
    }
    void getTip()
    {
        GameManager.GetInstance().ChangeTipsCount(1);
    }
    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == goldBtn1)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.GetInstance().BuyProduct("kbyl_coins30");
        }
        else if (tr == allTipBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.GetInstance().buyAllHelp();
        }
        else if (tr == removeADBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.BuyAD();
        }
        else if (tr == ReStoreBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.payManager.Restore();
        }
        else if (tr == freeTip)
        {
            //lookAD
            PanelManager.GetInstance().LoadOther("Prefabs/public/lookADPanel", transform);
            DestroyObject(gameObject);
        }
        else if (tr == firstPayBtn)
        {
            // Rechecks the stored flag, so this purchase only starts while firstPay is still 0.
            if (PlayerPrefs.GetInt("firstPay", 0) == 0)
            {
                GameManager.GetInstance().showWaiting(30);
                GameManager.GetInstance().BuyProduct("kbyl_fristpay");

            }
        }
        else if (tr == tip6)
        {
            changeGoldToTip(6);
        }
        else if (tr == tip13)
        {
            changeGoldToTip(13);
        }
        else if (tr == tip30)
        {
            changeGoldToTip(30);
        }
        else if (tr == close_btn1)
        {
            DestroyObject(gameObject);
        }      
    }
    /// <summary>
    /// Maps a tip pack to its gold cost: 6 tips cost 30 gold, 13 cost 60 and 30 cost 120, and any
    /// other count keeps a cost of 0. For example, 13 tips with 50 gold fails the check and returns
    /// without charging. With 100 gold, the negated cost -60 goes to setGoldCount and 13 tips are
    /// added.
    /// </summary>
    void changeGoldToTip(int tip)
    {
        int gold = 0;
        if (tip == 6)
        {
            gold = 30;
        }
        else if (tip == 13)
        {
            gold = 60;
        }
        else if (tip == 30)
        {
            gold = 120;
        }
        if (GameManager.GetInstance().getGoldCount() < gold)
        {
            GameManager.GetInstance().showMessage("提示", "金币不足！");
            return;
        }
        GameManager.GetInstance().setGoldCount(-gold);
        GameManager.GetInstance().showMessage("恭喜", "购买成功！");
        GameManager.GetInstance().ChangeTipsCount(tip);
    }

    void Update()
    {
        
    }
    /// <summary>
    /// Removing both subscriptions here keeps GameManager from calling changeGold or changeTips on
    /// a destroyed panel.
    /// </summary>
    void OnDestroy()
    {

        GameManager.GetInstance().DeleEvent_gold(changeGold);
        GameManager.GetInstance().DeleEvent_tip(changeTips);
        instances = null;
    }
}
