/*
 * Builds the scrolling store list. Awake finds each product row and reads its price and name
 * labels. It then repoints the button fields at each row's buyBtn child and sends those clicks to
 * onClick through NewEventInterface. Prices come from the pay manager when the store is
 * initialised, and names come from otherInfo. onClick accepts only the first click, destroys the
 * panel, and then starts the matching purchase, restore or ad-panel call.
 */
using UnityEngine;
using UnityEngine.UI;


public class storePanel1 : MonoBehaviour
{
    Transform goldBtn1, goldBtn2, goldBtn3, allTipBtn, root,removeADBtn,ReStoreBtn,scrollRoot, close_btn1,firstPayRoot, firstPayBtn,freeTip;
    Text priceText1, priceText2, priceText3,priceText4,priceText5, detil1,detil2,detil3,detil4,detil5,detil6,resotreText,tipText,detilFirstPay;
    bool isClick = false;//触发防止连续点击

    public Text myGold;

    void Awake()
    {

        myGold.text = GameManager.GetInstance().getGoldCount() + "";

        root = transform.Find("root");
        freeTip= root.Find("freeTip");
        scrollRoot= root.Find("Scroll View/Viewport/Content");
        goldBtn1 = scrollRoot.Find("gold1");
        goldBtn2 = scrollRoot.Find("gold2");
        goldBtn3 = scrollRoot.Find("gold3");
        allTipBtn = scrollRoot.Find("allTip");
        removeADBtn = scrollRoot.Find("removeAD");
        ReStoreBtn= scrollRoot.Find("ReStore");
        firstPayRoot= scrollRoot.Find("firstPay");
        // On Android the restore row is hidden, but it is still looked up because its labels are
        // filled below.
        if (Application.platform == RuntimePlatform.Android)
        {
            ReStoreBtn.gameObject.SetActive(false);
        }
        // Resets the content's x and z to 0 while keeping its y.
        scrollRoot.localPosition = new Vector3(0, scrollRoot.localPosition.y, 0);
        close_btn1 = transform.Find("root/close");

        // These lookups must run while the row fields still point at the rows themselves. The
        // reassignment further down switches them to each buyBtn child, where price and itemName
        // are not looked up.
        priceText1 = goldBtn1.Find("price").GetComponent<Text>();
        detil1 = goldBtn1.Find("itemName").GetComponent<Text>();
        priceText2 = goldBtn2.Find("price").GetComponent<Text>();
        detil2 = goldBtn2.Find("itemName").GetComponent<Text>();
        priceText3 = goldBtn3.Find("price").GetComponent<Text>();
        detil3 = goldBtn3.Find("itemName").GetComponent<Text>();
        priceText4 = allTipBtn.Find("price").GetComponent<Text>();
        detil4 = allTipBtn.Find("itemName").GetComponent<Text>();
        priceText5 = removeADBtn.Find("price").GetComponent<Text>();
        detil5 = removeADBtn.Find("itemName").GetComponent<Text>();
        detil6 = ReStoreBtn.Find("itemName").GetComponent<Text>();
        resotreText = ReStoreBtn.Find("buyBtn/Text").GetComponent<Text>();
        detilFirstPay = firstPayRoot.Find("itemName").GetComponent<Text>();
        tipText = root.Find("tip").GetComponent<Text>();


        // From here on the button fields refer to each row's buyBtn, which is what onClick
        // compares against.
        goldBtn1 = goldBtn1.Find("buyBtn");
        goldBtn2 = goldBtn2.Find("buyBtn");
        goldBtn3 = goldBtn3.Find("buyBtn");
        allTipBtn = allTipBtn.Find("buyBtn");
        firstPayBtn = firstPayRoot.Find("buyBtn");
        removeADBtn = removeADBtn.Find("buyBtn");
        ReStoreBtn = ReStoreBtn.Find("buyBtn");

        NewEventInterface.AddOnEvent(goldBtn1, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(goldBtn2, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(goldBtn3, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(allTipBtn, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(removeADBtn, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(ReStoreBtn, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(close_btn1, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(freeTip, onClick, "ButtononClick");
        // An already bought first pack gets a disabled button and no click binding; otherwise its
        // buyBtn is bound like the others.
        if (PlayerPrefs.GetInt("firstPay", 0) == 1)
        {
            firstPayBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            NewEventInterface.AddOnEvent(firstPayBtn, onClick, "ButtononClick");
        }

        
        // Only price1, price4 and price5 are fetched. price2 and price3 stay empty, and all five
        // stay empty when the store is not initialised.
        string price1 = "";
        string price2 = "";
        string price3 = "";
        string price4 = "";
        string price5 = "";
        if (GameManager.storeInitOk)
        {
            var pm = GameManager.payManager;
            price1 = pm.GetPrice("kbyl_coins30");
            price4 = pm.GetPrice("kbyl_alltips");
            price5 = pm.GetPrice("kbyl_ads");
        }
        priceText1.text = price1;
        priceText2.text = price2;
        priceText3.text = price3;
        priceText4.text = price4;
        priceText5.text = price5;
        detil1.text = otherInfo.getInfo(400);
        detil2.text = otherInfo.getInfo(401);
        detil3.text = otherInfo.getInfo(402);
        detil4.text = otherInfo.getInfo(403);
        detil5.text = otherInfo.getInfo(404);
        detil6.text = otherInfo.getInfo(405);
        // The restore row's name and its button caption both use otherInfo entry 405.
        resotreText.text= otherInfo.getInfo(405);
        tipText.text = "Tip:"+otherInfo.getInfo(411);


    }
    public void onClick(Transform tr)
    {
        // isClick is never reset, so every click after the first is ignored for the life of this
        // panel.
        if (isClick)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        isClick = true;
        // Unity destroys the object at the end of the frame, so the branches below still run after
        // this call. A close click matches no branch, so this Destroy is all it does.
        Destroy(gameObject);
        if (tr == goldBtn1)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.GetInstance().BuyProduct("kbyl_coins30");
            return;
        }
        // Unlike the coin and restore branches, the first-pack, all-tips and ad branches start
        // without showWaiting.
        if (tr == firstPayBtn)
        {
            GameManager.GetInstance().BuyProduct("kbyl_fristpay");
            return;
        }
        if (tr == allTipBtn)
        {
            GameManager.GetInstance().buyAllHelp();
            return;
        }
        if (tr == removeADBtn)
        {
            GameManager.BuyAD();
            return;
        }
        if (tr == ReStoreBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.payManager.Restore();
            return;
        }
        if (tr == freeTip)
        {
            //lookAD
            GameManager.GetInstance().showSDPanel();
        }
    }

    void Update()
    {
        
    }
}
