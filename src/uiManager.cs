/*
 * Runs the in-level HUD. Awake caches child transforms by path, sends every button click to one
 * Click dispatcher, and subscribes to GameManager so the tips and buy-page labels refresh.
 * OnDestroy removes those subscriptions. Update slides the settings bar away once a timer passes
 * 10 seconds. A one-second InvokeRepeating loop shows and later hides a rewarded-video button. The
 * inventory is a scrollable column of slot children under itemRoot, kept in step with itemCount
 * and itemListName. initItemRoot and intItemList rebuild it; initAddItem and deleItem adjust it.
 * Selecting a slot highlights it, reports it to gameSceneManager, and may open a close-up panel.
 * Those panels are cached in the showOBJ and commonOBJ fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Exposed as a singleton through the static instance field, which Awake sets. The most recently
/// awakened HUD is the one other scripts reach.
/// </summary>
public class uiManager : MonoBehaviour {

    //通用区域
    Transform btn_help;
    Transform btn_home;//回到主页
    Transform btn_dianzan;//点赞
    Transform btn_moreGame;
    Transform Gold;//金币
    //背包区域
    Transform itemRoot;
    /// <summary>
    /// itemRootShow is the whole inventory panel that slides in and out. itemRoot is the content
    /// object under its Viewport, and every child of itemRoot is one slot.
    /// </summary>
    Transform itemRootShow;
    Transform Magnifier;
    /// <summary>
    /// Template slot that is cloned whenever a slot is needed beyond the ones already under
    /// itemRoot.
    /// </summary>
    Transform itemClone;
    //添加金币区域
    Transform addGoldRoot;
    //展示image的区域
    Transform setting_btn;
    /// <summary>
    /// root slides on X and root2 slides on Y when hideSetting runs.
    /// </summary>
    Transform root;
    Transform vedio_btn;
    Transform removeAD_btn;
    Transform root2;
    Transform voice_btn;
    Transform shouHui_btn;
    Transform huiquBtn;
    Transform chenjiu_btn;
    ArrayList DontDestoryInventoryItems = new ArrayList();
    public static uiManager instance;
    /// <summary>
    /// Matches the number of names in itemListName after each add or remove. initAddItem uses it to
    /// pick the next slot and to size the scroll content.
    /// </summary>
    public int itemCount;//背包物品索引
    /// <summary>
    /// Update only counts showTime while this is true. hideSetting clears it.
    /// </summary>
    bool isShowSetting;
    /// <summary>
    /// Starts at 8.5 rather than 0, so the first automatic hide comes about 1.5 seconds after the
    /// level loads. Some clicks reset it to 0, which restarts the full 10 seconds.
    /// </summary>
    float showTime;
    /// <summary>
    /// These fields and the ones below cache the close-up panel opened for each item. A panel is
    /// reused while it is still active and recreated once it is inactive or destroyed. closePanel
    /// checks every one of them.
    /// </summary>
    public GameObject showOBJ1;
    public GameObject showOBJ2;
    public GameObject showOBJ3;
    public GameObject showOBJ4;
    public GameObject showOBJ5;
    public GameObject showOBJ6;
    public GameObject showOBJ7;
    public GameObject showOBJ8;
    public GameObject showOBJ9;
    public GameObject showOBJ10;
    public GameObject zhiOBJ;
    public GameObject zhi1OBJ;
    public GameObject showOBJ11;
    public GameObject showOBJ12;
    public GameObject showOBJ13;
    public GameObject showOBJ14;
    public GameObject showOBJ15;
    public GameObject showOBJ16;
    //一些公用的 看图界面
    public GameObject commonOBJ1;
    public GameObject commonOBJ2;
    public GameObject commonOBJ3;
    public GameObject commonOBJ4;

    public ArrayList itemListName = new ArrayList();//放置物品的列表存放名字 后面方便查找

    /// <summary>
    /// beibao and openBeibao are assigned in the inspector; Awake never looks them up. beibao shows
    /// while the inventory is closed and openBeibao while it is open.
    /// </summary>
    public Transform beibao;
    public Transform openBeibao;//打开背包按钮
    /// <summary>
    /// Although these are public, Awake overwrites lookBtn, adBG, removeAD_btn2, storeBtn and
    /// lookBuyPage with transform.Find results. Only jihuoma_btn keeps its inspector value.
    /// </summary>
    public Transform lookBtn;//getItem后查看按钮
    public Transform adBG;//广告背景

    public Transform removeAD_btn2;//用来显示去除广告按钮
    public Transform storeBtn;//购买界面
    public Transform jihuoma_btn;
    public Transform lookBuyPage;//查看购买页

    public Text showTipsCount;
    public Text showBuyPageCountText;

    /// <summary>
    /// Both values are counted in ticks of the one-second timers, so they are roughly seconds.
    /// </summary>
    public int showVideoBtnTime;
    public int hideVideoBtnTime;
    int nowTime=0;
    int nowHideTime;
    /// <summary>
    /// Child lookups use fixed hierarchy paths, so renaming or moving a child in the prefab changes
    /// what these fields find.
    /// </summary>
    void Awake () {
        instance = this;
        isShowSetting = true;
        itemCount = 0;
        showTime = 8.5f;
        root = transform.Find("mask/root");
        root2 = transform.Find("mask/root2");
        setting_btn = transform.Find("Button_setting");
        btn_help = transform.Find("Button_help");
        adBG = transform.Find("adBG");
        btn_home = transform.Find("mask/root/Button_home");
        btn_dianzan = transform.Find("mask/root/Button_dianzan");
        btn_moreGame = transform.Find("mask/root2/more_game");
        Gold = transform.Find("mask/root/Button_Gold");
        itemRoot = transform.Find("itemRoot/root/Viewport/root");
        itemRootShow = transform.Find("itemRoot");
        huiquBtn = itemRootShow.Find("huiqu");
        chenjiu_btn = transform.Find("mask/root2/chenjiu");
        itemClone = transform.Find("item");
        lookBtn = transform.Find("look");
        addGoldRoot = transform.Find("mask/root/Button_Gold");
        vedio_btn = transform.Find("Button_vedio");
        removeAD_btn = transform.Find("mask/root/Button_removeAD");
        removeAD_btn2 = transform.Find("Button_removeAD");
        voice_btn = transform.Find("mask/root2/Button_voice");
        shouHui_btn = transform.Find("mask/root/shouqi");
        storeBtn = transform.Find("storeBtn");
        lookBuyPage = transform.Find("Button_buyhelp");

        // Every listed transform shares the Click callback, and Click tells them apart by
        // reference. beibao, openBeibao and jihuoma_btn are the only ones here not found in this
        // method.
        NewEventInterface.AddOnEvent(lookBtn, Click);
        NewEventInterface.AddOnEvent(chenjiu_btn, Click);
        NewEventInterface.AddOnEvent(shouHui_btn, Click);
        NewEventInterface.AddOnEvent(btn_help, Click);
        NewEventInterface.AddOnEvent(btn_home, Click);
        NewEventInterface.AddOnEvent(btn_dianzan, Click);
        NewEventInterface.AddOnEvent(btn_moreGame, Click);
        NewEventInterface.AddOnEvent(addGoldRoot, Click);
        NewEventInterface.AddOnEvent(setting_btn, Click);
        NewEventInterface.AddOnEvent(vedio_btn, Click);
        NewEventInterface.AddOnEvent(removeAD_btn, Click);
        NewEventInterface.AddOnEvent(removeAD_btn2, Click);
        NewEventInterface.AddOnEvent(voice_btn, Click);
        NewEventInterface.AddOnEvent(beibao, Click);
        NewEventInterface.AddOnEvent(openBeibao, Click);
        NewEventInterface.AddOnEvent(huiquBtn, Click);
        NewEventInterface.AddOnEvent(storeBtn, Click);
        NewEventInterface.AddOnEvent(jihuoma_btn, Click);
        NewEventInterface.AddOnEvent(lookBuyPage, Click);

        // A stored "ads" value of 1 hides the second remove-ads button; a missing key reads as 0
        // and leaves it visible.
        if (PlayerPrefs.GetInt("ads",0)==1) 
        {
            removeAD_btn2.gameObject.SetActive(false);
        }
        // Writes the gold count with an "X" prefix; for example, 25 gold shows as "X25".
        transform.Find("mask/root/Button_Gold/Text").GetComponent<Text>().text = "X" + GameManager.GetInstance().getGoldCount();

        // Level 0 gets no settings bar, help button or video button.
        if (GameManager.cur_level == 0)
        {
            setting_btn.gameObject.SetActive(false);
            root.gameObject.SetActive(false);
            root2.gameObject.SetActive(false);
            btn_help.gameObject.SetActive(false);
            transform.Find("Button_vedio").gameObject.SetActive(false);
        }
        if (GameManager.cur_level == 1)
        {
            // A missing key returns the default 300, so the "time" object only appears once a
            // different value has been stored.
            if (PlayerPrefs.GetInt("g1_showDJS", 300) != 300)
            {
                transform.Find("time").gameObject.SetActive(true);
            }
        }
        // These subscriptions must be matched by the removals in OnDestroy, or GameManager would
        // keep calling into a destroyed HUD.
        GameManager.GetInstance().AddEvent_tip(upDataTipsShow);
        GameManager.GetInstance().AddEvent_buyPage(upDatabuyPageShow);
        GameManager.GetInstance().setHaveOverPage();
        GameManager.GetInstance().SetbuyPageCount();

        // Fills the tips label once now, because the event only fires on later changes.
        upDataTipsShow();
    }
    void Start()
    {
        // Hidden before InvokeRepeating starts because a zero delay runs vedioBtnTimer
        // immediately, then every second.
        vedio_btn.gameObject.SetActive(false);//提前隐藏按钮 InvokeRepeating之前执行了
        InvokeRepeating("vedioBtnTimer", 0,1);
    }

    /// <summary>
    /// Counts one per tick until nowTime equals showVideoBtnTime. From then on, each tick only asks
    /// whether a rewarded video is ready. For example, with showVideoBtnTime 30, the first check
    /// happens on the 31st tick, about 30 seconds in. If no ad is ready, nowTime stays put and the
    /// check repeats every second.
    /// </summary>
    void vedioBtnTimer()
    {
        if (nowTime == showVideoBtnTime)
        {
            if (Ads.AdvertisementManager.Instance.RewardVideoReady())
            {
                vedio_btn.gameObject.SetActive(true);
                // CancelInvoke with no arguments stops every Invoke on this component, including
                // this repeating call, before the hide timer starts.
                CancelInvoke();
                InvokeRepeating("hideVideoBtnTimer", 0, 1);
            }
        }
        else
        {
            nowTime++;
        }
    }
    /// <summary>
    /// Mirrors vedioBtnTimer: counts up to hideVideoBtnTime while the button is visible, then hands
    /// over to reSetVideoBtn.
    /// </summary>
    void hideVideoBtnTimer()
    {
        if (nowHideTime == hideVideoBtnTime)
        {
            reSetVideoBtn();
        }
        else
        {
            nowHideTime++;
        }
    }
    /// <summary>
    /// Plays the button's DOTweenAnimation in reverse and deactivates it 0.3 seconds later through
    /// a separate sequence. It then zeroes both counters and restarts the show timer from the
    /// beginning. getTip calls it as well.
    /// </summary>
    void reSetVideoBtn()
    {
        DG.Tweening.Sequence s = DOTween.Sequence();
        s.AppendInterval(0.3f);
        vedio_btn.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
        s.AppendCallback(delegate ()
        {
            vedio_btn.gameObject.SetActive(false);
        });
        nowTime = 0;
        nowHideTime = 0;
        CancelInvoke();//每次进入 重新设置按钮
        InvokeRepeating("vedioBtnTimer", 0, 1);
    }
    /// <summary>
    /// Unsubscribes the label callbacks that Awake registered.
    /// </summary>
    void OnDestroy()
    {
        GameManager.GetInstance().DeleEvent_tip(upDataTipsShow);
        GameManager.GetInstance().DeleEvent_buyPage(upDatabuyPageShow);
    }

    public void upDataTipsShow()
    {
        showTipsCount.text = "" + GameManager.GetInstance().getTipsCount();
    }

    /// <summary>
    /// Shows how many entries GameManager.buyPageCount holds, not a stored number.
    /// </summary>
    public void upDatabuyPageShow()
    {
        showBuyPageCountText.text = "" + GameManager.GetInstance().buyPageCount.Count;
    }
    /// <summary>
    /// Only hides removeAD_btn2; the adBG transform itself is not touched here.
    /// </summary>
    public void HeidADBG()
    {
        removeAD_btn2.gameObject.SetActive(false);
    }
    void Update () {
        // 122 is the value Click stores before loading the "loading" scene, so the timer stops
        // while leaving. Level 0 never shows the bar.
        if (GameManager.cur_level != 122 && GameManager.cur_level != 0)
        {
            if (isShowSetting)//10秒隐藏设置界面
            {
                // showTime grows by frame time and triggers hideSetting once it reaches 10.
                showTime += Time.deltaTime;
                if (showTime >= 10)
                {
                    hideSetting();
                }
            }
        }
    }
    /// <summary>
    /// 隐藏设置界面
    /// </summary>
    void hideSetting()
    {
        // Clearing the flag stops Update from firing this again.
        isShowSetting = false;
        showTime = 0;
        // DOTween kills a finished tween by default, so OnKill(showBtn) brings the settings button
        // back only after the 0.5-second slide to x -550 ends.
        root.DOLocalMoveX(-550, 0.5f).OnKill(showBtn);
        root2.DOLocalMoveY(388, 0.5f);
    }
    /// <summary>
    /// 显示设置按钮
    /// </summary>
    void showBtn()
    {
        setting_btn.gameObject.SetActive(true);
    }
    /// <summary>
    /// 显示背包按钮
    /// </summary>
    void showInventory()
    {
        // The panel's active state decides the direction. A click during the closing slide, while
        // the panel is still active, starts another close.
        if (itemRootShow.gameObject.activeSelf)
        {
            // heid1 runs when the slide to x 655 ends and deactivates the panel, then swaps the
            // two bag buttons back.
            itemRootShow.DOLocalMoveX(655, 0.5f).OnKill(heid1);
            huiquBtn.gameObject.SetActive(false);
        }
        else
        {
            // The panel must be active before its tween can be seen. show1 reveals the huiqu
            // button once the slide to x 524 finishes.
            itemRootShow.gameObject.SetActive(true);
            beibao.gameObject.SetActive(false);
            openBeibao.gameObject.SetActive(true);
            itemRootShow.DOLocalMoveX(524, 0.5f).OnKill(show1);
        }
    }
    void heid1()
    {
        itemRootShow.gameObject.SetActive(false);
        beibao.gameObject.SetActive(true);
        openBeibao.gameObject.SetActive(false);
    }
    void show1()
    {
        huiquBtn.gameObject.SetActive(true);
    }
    /// <summary>
    /// 点击
    /// </summary>
    /// <param name="tr"></param>
    public void Click(Transform tr)
    {
        // Every handled button plays the same click sound before the reference comparison chain
        // runs.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn_help)
        {
            GameManager.GetInstance().reqHelp();
        }
        else if (tr == btn_home)
        {
            // The level is set to 122 before the load starts, so Update stops the settings timer
            // while the loading scene runs.
            GameManager.cur_level = 122;
            Application.LoadLevelAsync("loading");
        }
        else if (tr == btn_dianzan)
        {
            // Resetting showTime gives the settings bar a full 10 seconds again after this action.
            showTime = 0;
            GameManager.GetInstance().goToPJ();
        }
        else if (tr == btn_moreGame)
        {
            GameManager.GetInstance().moGame();
        }
        else if (tr == removeAD_btn || tr == storeBtn)
        {
            // removeAD_btn and storeBtn lead to the same store; removeAD_btn2 instead calls
            // GameManager.BuyAD directly.
            GameManager.GetInstance().showStore();
        }
        else if (tr == removeAD_btn2)
        {
            GameManager.BuyAD();
        }
        else if (tr == beibao||tr== huiquBtn||tr==openBeibao)
        {
            showInventory();
        }
        else if (tr == addGoldRoot)
        {
            showTime = 0;
            // Panels are loaded with this HUD as parent, so they live and die with it.
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);
        }
        else if (tr == voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", transform);
        }
        else if (tr == setting_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/setingPanel", transform);
        }
        else if (tr == vedio_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/lookADPanel", transform);
        }
        else if(tr==shouHui_btn)
        {
            hideSetting();
        }
        else if (tr == lookBtn)
        {
            // The panel shown depends on the name of the object gameSceneManager reports as
            // selected.
            showLookItem(gameSceneManager.instance.GetSelectOBJ().name);
        }
        else if (tr == chenjiu_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/CJPanel",transform);
        }
        else if (tr == jihuoma_btn)
        {
            // jihuoma_btn triggers the same GameManager.moGame call as btn_moreGame.
            GameManager.GetInstance().moGame();
        }
        else if(tr== lookBuyPage)
        {
            // With an empty buyPageCount, a message box appears and the buy-help panel is not
            // loaded.
            if (GameManager.GetInstance().buyPageCount.Count == 0)
            {
                GameManager.GetInstance().showMessage("提示", "你没有查看过的攻略！");
                return;
            }
            PanelManager.GetInstance().LoadOther("help/helpPanel_buy", transform);
        }
    }
    /// <summary>
    /// Restarts the video-button cycle and then adds one tip, which in turn refreshes the label
    /// through the tip event.
    /// </summary>
    void getTip()
    {
        reSetVideoBtn();
        GameManager.GetInstance().ChangeTipsCount(1);
    }
    /// <summary>
    /// Returns every slot to its empty state. It hides the icon and highlight, removes the Button
    /// listeners, and renames the slot "item", the name selectItem treats as empty.
    /// </summary>
    void deleImage()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Transform slot = itemRoot.GetChild(i);
            slot.Find("daoju").gameObject.SetActive(false);
            slot.Find("Image_jihuo").gameObject.SetActive(false);
            slot.GetComponent<Button>().onClick.RemoveAllListeners();
            slot.name = "item";
        }
    }

    public void initAddItem(string itemName)
    {
        // Count and list are updated first, so itemCount - 1 below is the index of the new item.
        itemCount++;
        itemListName.Add(itemName);
        Transform slot;
        // The first six items go into slots that already exist, which relies on initItemRoot
        // having created at least six. Later items each get a fresh clone appended at the end.
        if (itemCount <= 6)
        {
            slot = itemRoot.GetChild(itemCount - 1);
        }
        else
        {
            slot = Instantiate(itemClone);
            slot.SetParent(itemRoot, false);
            slot.gameObject.SetActive(true);
        }
        Sprite s;
        // The sprite path is built from the level number. For example, level 1 and item "g1_book"
        // load "item1/g1_book" from Resources, falling back to "default" when nothing is found.
        s = Resources.Load("item" + GameManager.cur_level + "/" + itemName, typeof(Sprite)) as Sprite;
        if (s == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            s = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        // Naming the slot after the item lets deleItem find it and lets selectItem pass the name
        // on.
        slot.name = itemName;
        GameObject go = slot.Find("daoju").gameObject;
        go.GetComponent<Image>().sprite = s;
        NewEventInterface.AddOnEvent(slot, selectItem, "ButtononClick");
        go.SetActive(true);
        int slotCount = 0;
        // Height is 94 per slot plus 10. Fewer than seven slots always give 6 * 94 + 10 = 574;
        // eight items give 94 * 8 + 10 = 762.
        if (itemRoot.childCount < 7)
        {
            slotCount = 6;
        }
        else
        {
            slotCount = itemCount;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * slotCount + 10);
    }
    public void addItem(string itemName)
    {
        initAddItem(itemName);
    }
    /// <summary>
    /// 用于加载过程删除道具之前还在背包里的道具
    /// </summary>
    /// <param name="itemName"></param>
    public void deleItem(string itemName)
    {
        // Both early returns leave the list, count and slots unchanged. Removal only proceeds
        // after SQLManager.UseItem reports success.
        if (!itemListName.Contains(itemName))
        {
            print("没有该道具--" + itemName);
            return;
        }
        if (!SQLManager.GetInstance().UseItem(itemName))//如果消耗道具失败
        {
            return;
        }
        itemCount--;
        // ArrayList.Remove drops only the first matching name, so duplicate names need one call
        // each.
        itemListName.Remove(itemName);
        // With six or fewer slots, all slots are cleared and refilled from the list in order,
        // which shifts the remaining items up.
        if (itemRoot.childCount < 7)
        {
            deleImage();
            for (int i = 0; i < itemListName.Count; i++)
            {
                addItem1((string)itemListName[i], i);
            }
        }
        else
        {
            // With seven or more slots, only the first slot carrying the name is destroyed.
            // DestroyImmediate is used so childCount drops at once for the size check below.
            for (int i = 0; i < itemRoot.childCount; i++)
            {
                if (itemRoot.GetChild(i).name == itemName)
                {
                    DestroyImmediate(itemRoot.GetChild(i).gameObject);
                    break;
                }
            }
        }
        int slotCount = 0;
        // For example, with 7 slots and 7 items, removing one destroys a slot and leaves 6
        // children. This branch then sets the height to 574 and scrolls the content back to y 0.
        if (itemRoot.childCount < 7)
        {
            slotCount = 6;
            itemRoot.localPosition = new Vector3(itemRoot.localPosition.x, 0,0);
        }
        else
        {
            slotCount = itemCount;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 *slotCount + 10);
        // Any selection is hidden too, by removing the look button.
        heidLookItem();
    }

    /// <summary>
    /// Refills the slot at index with an item during deleItem's rebuild. It does not touch
    /// itemCount or itemListName, because the caller has already updated them.
    /// </summary>
    void addItem1(string itemName, int index)
    {
        Transform slot;
        // Below index six, the existing slot at that position is reused. Otherwise the slot there
        // is used, and a clone is appended only when none is found.
        if (index < 6)
        {
            slot = itemRoot.GetChild(index);
        }
        else if (itemRoot.GetChild(index) == null)
        {
            slot = Instantiate(itemClone);
            slot.SetParent(itemRoot, false);
            slot.gameObject.SetActive(true);
        }
        else
        {
            slot = itemRoot.GetChild(index);
        }
        Sprite s;
        // Same sprite lookup and "default" fallback as initAddItem.
        s = Resources.Load("item" + GameManager.cur_level + "/" + itemName, typeof(Sprite)) as Sprite;
        if (s == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            s = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        slot.name = itemName;
        GameObject go = slot.Find("daoju").gameObject;
        go.GetComponent<Image>().sprite = s;
        NewEventInterface.AddOnEvent(slot, selectItem, "ButtononClick");
        go.SetActive(true);
    }
    /// <summary>
    /// Public entry point for rebuilding the whole inventory from gameSceneManager's list.
    /// </summary>
    public void updataItemList()
    {
        intItemList();
    }
    /// <summary>
    /// Clears the old slots, then creates one slot per item, and at least the six that initAddItem
    /// fills in order. The height uses the same count.
    /// </summary>
    public void initItemRoot(int item_count)
    {
        while (itemRoot.childCount > 0)//原道具提前删除
        {
            // Destroy would defer removal to the end of the frame, leaving childCount unchanged
            // and this loop endless. DestroyImmediate removes each child at once.
            DestroyImmediate(itemRoot.GetChild(0).gameObject);
        }
        int slotCount = 0;
        if (item_count < 7)//设置背包长度
        {
            slotCount = 6;
        }
        else
        {
            slotCount = item_count;
        }
        // For example, 3 items create 6 empty slots and 9 items create 9.
        for (int i = 0; i < slotCount; i++)
        {
            Transform go = Instantiate(itemClone);
            go.SetParent(itemRoot, false);
            go.gameObject.SetActive(true);
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * slotCount + 10);
    }
    /// <summary>
    /// 清除选中物体
    /// </summary>
    /// <param name="go"></param>
    public void clearSeleObj(GameObject go)
    {
        int child_count = itemRoot.childCount;
        for (int i = 0; i < child_count; i++)
        {
            Transform slot = itemRoot.GetChild(i);
            slot.Find("Image_jihuo").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 初始化背包里的物品
    /// </summary>
    void intItemList()
    {
        List<string> Inventory = gameSceneManager.instance.itemList;
        // Copies gameSceneManager.itemList into a new ArrayList, so later removals here leave the
        // source list as it is.
        itemListName = new ArrayList(Inventory);
        itemCount = Inventory.Count;
        // initItemRoot creates at least as many slots as items, so GetChild(i) below exists for
        // every item.
        initItemRoot(Inventory.Count);
        for (int i = 0; i < Inventory.Count; i++)
        {
            Sprite s;
            s = Resources.Load("item" + GameManager.cur_level + "/" + Inventory[i], typeof(Sprite)) as Sprite;
            if (s == null)
            {
                print(Inventory[i]);
                print("没有找到资源");
                s = Resources.Load("default", typeof(Sprite)) as Sprite;
            }
            itemRoot.GetChild(i).name = Inventory[i];
            GameObject go = itemRoot.GetChild(i).Find("daoju").gameObject;
            go.GetComponent<Image>().sprite = s;
            NewEventInterface.AddOnEvent(itemRoot.GetChild(i), selectItem, "ButtononClick");
            go.SetActive(true);
        }
    }
    /// <summary>
    /// 选中物品
    /// </summary>
    /// <param name="tr"></param>
    public void selectItem(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");
        int child_count = itemRoot.childCount;
        for (int i = 0; i < child_count; i++)
        {
            Transform slot = itemRoot.GetChild(i);
            slot.Find("Image_jihuo").gameObject.SetActive(false);
        }
        if (tr != null)
        {
            tr.Find("Image_jihuo").gameObject.SetActive(true);
            if (tr.name == "item")
            {
                tr.Find("Image_jihuo").gameObject.SetActive(false);
                gameSceneManager.instance.onSelectItem(null);
                return;
            }
        }
        gameSceneManager.instance.onSelectItem(tr.gameObject);
        hasEvent(tr.name);
        ShowText.instance.showText(tr.name);
    }
    #region 暂时不动

    /// <summary>
    ///得到该物品
    /// </summary>
    /// <param name="item"></param>
    /// <param name="itemName"></param>
    /// <param name="dontDestoryItemByLoad"></param>
    /// <param name="useTimes">初始可使用次数一般为1，钥匙可用无限</param>
    public void GetItem(Transform item,string itemName, bool dontDestoryItemByLoad = true, int useTimes = 1)
    {
        // The item is recorded in SQLManager, with a count of 1 and the given useTimes, before any
        // animation runs.
        SQLManager.GetInstance().AddItem(itemName, 1, useTimes);
        // Without a source transform there is no fly-in; the item goes straight to
        // gameSceneManager.
        if (item == null)
        {
            gameSceneManager.instance.getItem(itemName);
            return;
        }
        //复制出一个物体 出现在点击物体的位置
        item = GameObject.Instantiate(item.gameObject, item.position, item.rotation, item.parent).transform;
        // Passing true keeps the clone's world position while moving it under the HUD, so it
        // starts exactly where the scene object was.
        item.SetParent(transform, true);
        item.gameObject.SetActive(true);
        // Clearing the material makes the Image use the default UI material.
        item.GetComponent<Image>().material=null;
        item.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
        // Moves to the HUD centre while scaling to 2 over 0.5 seconds. When the scale tween ends,
        // onOver1 continues the flight.
        item.DOScale(2, 0.5f).OnKill(delegate () { onOver1(item, itemName); });
    }
    /// <summary>
    /// Shrinks the clone to 0 while moving it toward the bag, and onOver2 runs when the shrink
    /// ends.
    /// </summary>
    void onOver1(Transform item,string itemName)
    {
        item.DOScale(0, 0.5f).OnKill(delegate () { onOver2(item,itemName); });
        if (itemRootShow.gameObject.activeSelf)
        {
            // With the panel open, the target y is 100 - (itemCount - 1) * 100. That gives 200,
            // 100, 0 and -100 for itemCount 0 to 3; from 4 upward it is fixed at -163. x always
            // comes from beibao.
            if (itemCount < 4)
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, 100 - (itemCount - 1) * 100, 0), 0.5f);
            }
            else
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, -163, 0), 0.5f);
            }
        }
        else
        {
            item.DOLocalMove(beibao.transform.localPosition, 0.5f);
        }
        
    }
    /// <summary>
    /// The scene manager hears of the item only after the animation, and then the flying clone is
    /// destroyed.
    /// </summary>
    void onOver2(Transform item,string itemName)
    {
        item.gameObject.SetActive(false);
        gameSceneManager.instance.getItem(itemName);
        DestroyObject(item.gameObject);
    }
    /// <summary>
    /// The one name "g5_tuzi_LookItem" uses showOBJ7 and a prefab under "ComonPanel/"; that branch
    /// sends no "show" message. Every other name reuses showOBJ6 and receives "show" through
    /// SendMessage. These fields are shared with level1Event.
    /// </summary>
    void showLookItem(string name)
    {
        if (name != "g5_tuzi_LookItem")
        {
            closePanel(showOBJ6);
            if (showOBJ6 == null || !showOBJ6.gameObject.activeSelf)
            {
                showOBJ6 = PanelManager.GetInstance().Load("", "Event_Look");
            }
            showOBJ6.SendMessage("show");
        }
        else
        {
            closePanel(showOBJ7);
            if (showOBJ7 == null || !showOBJ7.gameObject.activeSelf)
            {
                showOBJ7 = PanelManager.GetInstance().Load("ComonPanel/", "Event_g5_tuzi_LookItem");
            }
        }
    }

   /// <summary>
   /// Hides the look button only if it is currently shown.
   /// </summary>
   public void heidLookItem()
    {
        if (lookBtn.gameObject.activeSelf)
        {
            lookBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Names containing "_zhi" open the shared zhiOBJ panel and send it "show". A name that also
    /// contains "g1_bolipian", such as "g1_bolipian_zhi", is excluded and goes to the level check
    /// instead. Only level 1 has further per-name panels here.
    /// </summary>
    void hasEvent(string name)
    {
        if (name.Contains("_zhi")&&!name.Contains("g1_bolipian"))
        {
            closePanel(zhiOBJ);
            if (zhiOBJ == null || !zhiOBJ.gameObject.activeSelf) 
            {
                zhiOBJ = PanelManager.GetInstance().Load("", "Event_zhi");
            }
            zhiOBJ.SendMessage("show");
        }
        else
        {
            if (GameManager.cur_level == 1)
            {
                level1Event(name);
            }
        }
    }
    /// <summary>
    /// Each branch first closes any other open panel, then creates its own panel only if its cache
    /// field is null or inactive. The Contains checks for "g1_sui" and "g1_shunzi" match any name
    /// holding those texts. Because "g1_sui" is tested first, it takes precedence over all later
    /// branches.
    /// </summary>
    void level1Event(string name)
    {
        if (name.Contains("g1_sui"))
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g1_sui2");
            }
        }
        else if (name == "g1_sidiaodeye1----")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g1_sidiaodeye1");
            }
        }
        else if (name == "g1_mingpai_aimike")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf)
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_g1_mingpai_aimike");
            }
        }
        else if (name == "g1_bujiaqoang")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || !showOBJ4.gameObject.activeSelf)
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_g1_bujiaqoang");
            }
        }
        else if (name == "g1_aimike_riji")
        {
            closePanel(showOBJ5);
            if (showOBJ5 == null || !showOBJ5.gameObject.activeSelf)
            {
                showOBJ5 = gameSceneManager.instance.showPanel("Event_g1_aimike_riji");
            }
        }
        else if (name == "g1_mingpai_kelisi")
        {
            closePanel(showOBJ6);
            if (showOBJ6 == null || !showOBJ6.gameObject.activeSelf)
            {
                showOBJ6 = gameSceneManager.instance.showPanel("Event_g1_mingpai_kelisi");
            }
        }
        else if (name == "g1_qian")
        {
            closePanel(showOBJ7);
            if (showOBJ7 == null || !showOBJ7.gameObject.activeSelf)
            {
                showOBJ7 = gameSceneManager.instance.showPanel("Event_g1_qian");
            }
        }
        else if (name == "g1_huaibiao")
        {
            closePanel(showOBJ8);
            if (showOBJ8 == null || !showOBJ8.gameObject.activeSelf)
            {
                showOBJ8 = gameSceneManager.instance.showPanel("Event_g1_huaibiao");
            }
        }
        else if (name == "g1_book")
        {
            closePanel(showOBJ9);
            if (showOBJ9 == null || !showOBJ9.gameObject.activeSelf)
            {
                showOBJ9 = gameSceneManager.instance.showPanel("Event_g1_book");
            }
        }
        else if (name == "g1_mingpai_faerman")
        {
            closePanel(showOBJ10);
            if (showOBJ10 == null || !showOBJ10.gameObject.activeSelf)
            {
                showOBJ10 = gameSceneManager.instance.showPanel("Event_g1_mingpai_faerman");
            }
        }
        else if (name == "g1_mingpai_xinuo")
        {
            closePanel(showOBJ11);
            if (showOBJ11 == null || !showOBJ11.gameObject.activeSelf)
            {
                showOBJ11 = gameSceneManager.instance.showPanel("Event_g1_mingpai_xinuo");
            }
        }
        else if (name == "g1_mingpai_hailun")
        {
            closePanel(showOBJ12);
            if (showOBJ12 == null || !showOBJ12.gameObject.activeSelf)
            {
                showOBJ12 = gameSceneManager.instance.showPanel("Event_g1_mingpai_hailun");
            }
        }
        else if (name == "g1_juanzhou")
        {
            closePanel(showOBJ13);
            if (showOBJ13 == null || !showOBJ13.gameObject.activeSelf)
            {
                showOBJ13 = gameSceneManager.instance.showPanel("Event_g1_juanzhou");
            }
        }
        else if (name == "g1_mingpai_wanda")
        {
            closePanel(showOBJ14);
            if (showOBJ14 == null || !showOBJ14.gameObject.activeSelf)
            {
                showOBJ14 = gameSceneManager.instance.showPanel("Event_g1_mingpai_wanda");
            }
        }
        else if (name == "g1_popleInfos")
        {
            closePanel(showOBJ15);
            if (showOBJ15 == null || !showOBJ15.gameObject.activeSelf)
            {
                showOBJ15 = gameSceneManager.instance.showPanel("Event_g1_popleInfos");
            }
        }
        else if (name == "g1_chuanzhanrj")
        {
            closePanel(showOBJ16);
            if (showOBJ16 == null || !showOBJ16.gameObject.activeSelf)
            {
                showOBJ16 = gameSceneManager.instance.showPanel("Event_g1_chuanzhanrj");
            }
        }
        else if (name == "g1_shijianbo")
        {
            closePanel(commonOBJ1);
            if (commonOBJ1 == null || !commonOBJ1.gameObject.activeSelf)
            {
                commonOBJ1 = gameSceneManager.instance.showPanel("Event_g1_shijianbo");
            }
        }
        else if (name.Contains("g1_shunzi"))
        {
            closePanel(commonOBJ2);
            if (commonOBJ2 == null || !commonOBJ2.gameObject.activeSelf)
            {
                commonOBJ2 = gameSceneManager.instance.showPanel("Event_g1_shunzi1");
            }
        }
        else if (name == "g1_tiegou")
        {
            closePanel(commonOBJ3);
            if (commonOBJ3 == null || !commonOBJ3.gameObject.activeSelf)
            {
                commonOBJ3 = gameSceneManager.instance.showPanel("Event_g1_tiegou");
            }
        }
        else if (name == "g1_lunjiftuzhi")
        {
            closePanel(commonOBJ4);
            if (commonOBJ4 == null || !commonOBJ4.gameObject.activeSelf)
            {
                commonOBJ4 = gameSceneManager.instance.showPanel("Event_g1_lunjiftuzhi");
            }
        }
    }

    /// <summary>
    /// For each tracked panel that exists, is active and is not selfobj, calls
    /// gameSceneManager.lastPanel(false, false) once. With two other panels open, for example,
    /// lastPanel runs twice. The implicit bool test on each field is false for both null and
    /// destroyed objects.
    /// </summary>
    void closePanel(GameObject selfobj)
    {
        if (zhiOBJ && zhiOBJ.gameObject.activeSelf)
        {
            if (selfobj != zhiOBJ)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (zhi1OBJ && zhi1OBJ.gameObject.activeSelf)
        {
            if (selfobj != zhi1OBJ)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ1 && showOBJ1.gameObject.activeSelf)
        {
            if (selfobj != showOBJ1)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ2 && showOBJ2.gameObject.activeSelf)
        {
            if (selfobj != showOBJ2)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ3 && showOBJ3.gameObject.activeSelf)
        {
            if (selfobj != showOBJ3)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ4 && showOBJ4.gameObject.activeSelf)
        {
            if (selfobj != showOBJ4)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ5 && showOBJ5.gameObject.activeSelf)
        {
            if (selfobj != showOBJ5)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ6 && showOBJ6.gameObject.activeSelf)
        {
            if (selfobj != showOBJ6)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ7 && showOBJ7.gameObject.activeSelf)
        {
            if (selfobj != showOBJ7)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ8 && showOBJ8.gameObject.activeSelf)
        {
            if (selfobj != showOBJ8)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ9 && showOBJ9.gameObject.activeSelf)
        {
            if (selfobj != showOBJ9)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ10 && showOBJ10.gameObject.activeSelf)
        {
            if (selfobj != showOBJ10)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ11 && showOBJ11.gameObject.activeSelf)
        {
            if (selfobj != showOBJ11)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ12 && showOBJ12.gameObject.activeSelf)
        {
            if (selfobj != showOBJ12)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ13 && showOBJ13.gameObject.activeSelf)
        {
            if (selfobj != showOBJ13)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ14 && showOBJ14.gameObject.activeSelf)
        {
            if (selfobj != showOBJ14)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ15 && showOBJ15.gameObject.activeSelf)
        {
            if (selfobj != showOBJ15)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (showOBJ16 && showOBJ16.gameObject.activeSelf)
        {
            if (selfobj != showOBJ16)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (commonOBJ1 && commonOBJ1.gameObject.activeSelf)
        {
            if (selfobj != commonOBJ1)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (commonOBJ2 && commonOBJ2.gameObject.activeSelf)
        {
            if (selfobj != commonOBJ2)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (commonOBJ3 && commonOBJ3.gameObject.activeSelf)
        {
            if (selfobj != commonOBJ3)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
        if (commonOBJ4 && commonOBJ4.gameObject.activeSelf)
        {
            if (selfobj != commonOBJ4)
            {
                gameSceneManager.instance.lastPanel(false, false);
            }
        }
    }
    /// <summary>
    /// Same open-or-reuse pattern as level1Event for two other item names, using showOBJ1 and
    /// showOBJ2.
    /// </summary>
    void doScene8Event(string name)
    {
        if (name == "L3_3_riji")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_riji");
            }
        }
        else if (name == "L3_3_shizijia")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_shizijia");
            }
        }
    }

    /// <summary>
    /// Opens the panel for one item name into showOBJ1.
    /// </summary>
    void doScene1Event(string name)
    {
        if (name == "L1_1_ruyuanZM")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_ruyuanZM");
            }
        }
    }
    /// <summary>
    /// Opens the panel for one item name into showOBJ1.
    /// </summary>
    void doScene2Event(string name)
    {
        if (name == "L2_1_tip")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tip");
            }
        }
    }
    /// <summary>
    /// Maps two item names to panels cached in showOBJ1 and showOBJ2.
    /// </summary>
    void doScene7Event(string name)
    {
        if (name == "L3_bolisuip")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_bolisuip");
            }
        }
        else if (name == "L3_kong")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_kong");
            }
        }
    }
    /// <summary>
    /// Maps three item names to panels; the third goes into showOBJ4, leaving showOBJ3 untouched.
    /// </summary>
    void doScene3Event(string name)
    {
        if (name == "L2_2_book")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_book");
            }
        }
        else if (name == "L2_2_bingli")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_bingli");
            }
        }
        else if (name == "L2_2_xinfeng")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || !showOBJ4.gameObject.activeSelf)
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_xinfen");
            }
        }
    }
    /// <summary>
    /// Maps three item names to panels in showOBJ1 through showOBJ3.
    /// </summary>
    void doScene4Event(string name)
    {
        if (name == "L2_guanzi")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_guanzi");
            }
        }
        else if (name == "L2_konggz")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_konggz");
            }
        }
        else if (name == "L2_xinjian")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf)
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_xinjian");
            }
        }
    }
    /// <summary>
    /// Matches with Contains rather than equality, and always sends "show" to the panel, whether it
    /// was just created or reused.
    /// </summary>
    void doScene5Event(string name)
    {
        if (name.Contains("L5_suiTie"))
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tieSui");
            }
            showOBJ1.SendMessage("show");
        }
    }
    /// <summary>
    /// Maps two item names to panels in showOBJ1 and showOBJ2.
    /// </summary>
    void doScene6Event(string name)
    {
        if (name == "L6_suipian")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_suizhi");
            }
        }
        else if (name == "L6_dianhuahaoma")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_dianhuahaoma");
            }
        }
    }
    #endregion
}
