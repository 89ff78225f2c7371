/*
 * Drives the in-level HUD: a slide-out settings menu, a side inventory panel of item slots, and
 * the fly-in effect when an item is picked up. Awake looks up child buttons by path and routes
 * every click to Click, which tells them apart by reference. Item slots mirror
 * gameSceneManager.instance.itemList: intItemList rebuilds all of them, initAddItem appends one
 * and deleItem removes one, and each change resizes the scroll content from itemCount. Choosing a
 * slot reports it to gameSceneManager and may open a detail panel picked by item name and
 * GameManager.cur_level, tracked in zhiOBJ and showOBJ1 to showOBJ10.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
public class HomeuiManager : MonoBehaviour {

    Transform btn_help;
    Transform btn_home;
    Transform btn_dianzan;
    Transform btn_moreGame;
    Transform Gold;
    Transform itemRoot;
    Transform itemRootShow;
    Transform Magnifier;
    Transform itemClone;
    Transform addGoldRoot;
    Transform setting_btn;
    Transform root;
    Transform vedio_btn;
    Transform removeAD_btn;
    Transform root2;
    Transform voice_btn;
    Transform shouHui_btn;
    Transform huiquBtn;

    /// <summary>
    /// Set in Awake, so the most recent instance to wake is the one other code reaches.
    /// </summary>
    public static HomeuiManager instance;

    /// <summary>
    /// Number of inventory slots as kept by initAddItem, deleItem and initItemRoot; it sets the
    /// content height and, in onOver1, where a picked-up item flies to.
    /// </summary>
    public int itemCount;
    ArrayList DontDestoryInventoryItems = new ArrayList();

    #region
    private bool isShowSetting;
    private float showTime;
    #endregion


    #region
    /// <summary>
    /// Panels opened by the per-level event methods; which slot holds which panel depends on the
    /// level, so showOBJ1 holds a different panel in level 1 than in level 2, and closePanel checks
    /// all of them.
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
    #endregion


    /// <summary>
    /// Awake registers clicks on beibao and openBeibao without looking them up, so both must be
    /// assigned on the component; beibao shows while the inventory is hidden, openBeibao while it
    /// is shown.
    /// </summary>
    public Transform beibao;

    public Transform openBeibao;

    void Awake()
    {
        instance = this;

        isShowSetting = true;

        itemCount = 0;

        showTime = 0;

        // Each lookup is a path under this object; a renamed child makes Find return null.
        root = transform.Find("mask/root");
        root2 = transform.Find("mask/root2");
        setting_btn = transform.Find("Button_setting");
        btn_help = transform.Find("Button_help");
        btn_home = transform.Find("mask/root/Button_home");
        btn_dianzan = transform.Find("mask/root/Button_dianzan");
        btn_moreGame = transform.Find("mask/root2/more_game");
        Gold = transform.Find("mask/root/Button_Gold");
        itemRoot = transform.Find("itemRoot/root/Viewport/root");
        itemRootShow = transform.Find("itemRoot");
        // huiquBtn is a child of the inventory panel, so it slides along with it.
        huiquBtn = itemRootShow.Find("huiqu");
        itemClone = transform.Find("item");
        addGoldRoot = transform.Find("mask/root/Button_Gold");
        vedio_btn = transform.Find("Button_vedio/Button");
        removeAD_btn = transform.Find("mask/root/Button_removeAD");
        voice_btn = transform.Find("mask/root2/Button_voice");
        shouHui_btn = transform.Find("mask/root/shouqi");


        // Every button shares Click, which compares the Transform it receives against these
        // fields.
        NewEventInterface.AddOnEvent(shouHui_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_help, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_home, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_dianzan, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_moreGame, Click, "onClick");
        NewEventInterface.AddOnEvent(addGoldRoot, Click, "onClick");
        NewEventInterface.AddOnEvent(setting_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(vedio_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(removeAD_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(voice_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(beibao, Click, "onClick");
        NewEventInterface.AddOnEvent(openBeibao, Click, "onClick");
        NewEventInterface.AddOnEvent(huiquBtn, Click, "onClick");
    }

    /// <summary>
    /// 隐藏设置
    /// </summary>
    void hideSetting()
    {
        isShowSetting = false;
        showTime = 0;
        // OnKill runs showBtn when the tween ends (DOTween kills finished tweens by default), so
        // the settings button only returns after root has slid out to x = -550.
        root.DOLocalMoveX(-550, 0.5f, false).OnKill(showBtn);
        root2.DOLocalMoveY(338, 0.5f, false);
    }

    /// <summary>
    /// 显示按钮
    /// </summary>
    void showBtn()
    {
        setting_btn.gameObject.SetActive(true);
    }


    /// <summary>
    /// 显示背包
    /// </summary>
    void showInventory()
    {
        // The panel's active state sets the direction: a shown panel slides out to x = 655 and
        // heid1 deactivates it; a hidden one is activated first so the tween is visible, slides in
        // to x = 524, and show1 then shows huiquBtn.
        if (itemRootShow.gameObject.activeSelf)
        {
            itemRootShow.DOLocalMoveX(655f, 0.5f, false).OnKill(heid1);
            // Hidden at the start of the slide-out, so it is gone while the panel moves.
            huiquBtn.gameObject.SetActive(false);
        }
        else
        {
            itemRootShow.gameObject.SetActive(true);
            beibao.gameObject.SetActive(false);
            openBeibao.gameObject.SetActive(true);
            itemRootShow.DOLocalMoveX(524f, 0.5f, false).OnKill(show1);
        }
    }

    /// <summary>
    /// End of the slide-out tween: puts both inventory toggles back to the closed state.
    /// </summary>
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


    public void Click(Transform tr)
    {
        // The click sound plays for every button, including one that matches no branch below.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn_help)
        {
            GameManager.GetInstance().reqHelp();
            return;
        }
        else if (tr == btn_home)
        {
            // Sets the level value before the loading scene is loaded asynchronously.
            GameManager.cur_level = 122;
            Application.LoadLevelAsync("loading");
            return;
        }
        else if (tr == btn_dianzan)
        {
            showTime = 0f;
            GameManager.GetInstance().goToPJ();
            return;
        }
        else if (tr == btn_moreGame)
        {
            GameManager.GetInstance().moGame();
            return;
        }
        else if(tr == removeAD_btn)
        {
            GameManager.BuyAD();
            return;
        }
        else if(tr == beibao||tr==huiquBtn||tr==openBeibao)
        {
            showInventory();
            return;
        }
        else if (tr == addGoldRoot)
        {
            showTime = 0f;
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", this.transform);
            return;
        }
        else if (tr == voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", this.transform);
            return;
        }
        else if (tr == setting_btn)
        {
            // Reverse of hideSetting: root slides to x = -35 and root2 to y = 71, and the settings
            // button stays hidden until hideSetting's tween ends.
            setting_btn.gameObject.SetActive(false);
            root.DOLocalMoveX(-35f, 0.5f, false);
            root2.DOLocalMoveY(71f, 0.5f, false);
            isShowSetting = true;
            showTime = 0f;
            return;
        }
        else if(tr == vedio_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", this.transform);
            return;
        }
        else if(tr == shouHui_btn)
        {
            hideSetting();
            return;
        }
    }

    //添加道具
    public void initAddItem(string itemName)
    {
        // The list entry is added before its slot exists, so the list and the slots stay in the
        // same order for intItemList.
        gameSceneManager.instance.itemList.Add(itemName);


        Transform go = Instantiate(itemClone);
        go.SetParent(itemRoot, false);
        go.gameObject.SetActive(true);
        // The Resources folder is named after the level, e.g. level 2 and item L2_xiangji load
        // item2/L2_xiangji.
        Sprite sprite = (Resources.Load("item" + GameManager.cur_level+"/" + itemName, typeof(Sprite)) as Sprite);
        if (sprite == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            // A missing level sprite falls back to the "default" icon, as in intItemList.
            sprite = (Resources.Load("default", typeof(Sprite)) as Sprite);
        }
        // itemCount goes up even when the default sprite was used, so the height below counts
        // every slot.
        itemCount++;
        go.name = itemName;
        GameObject img = go.Find("daoju").gameObject;
        img.GetComponent<Image>().sprite = sprite;
        // Each slot sends its own Transform to selectItem when clicked.
        NewEventInterface.AddOnEvent(go, selectItem, "ButtononClick");
        img.SetActive(true);
        // childCount is read after this slot was added: at four slots scrolling stays off, the
        // fifth turns it on.
        if (itemRoot.childCount < 5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        // Each slot takes 94 units plus 10 of padding overall, e.g. 3 items give a height of 292.
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (94) * itemCount + 10);

    }
    #region
    public void addItem(string itemName)
    {
        initAddItem(itemName);

    }
    #endregion

    #region
    public void deleItem(string itemName)
    {
        itemCount--;
        // The && stops at the first store that takes the item: the scene-scoped inventory is tried
        // first, the one kept across scenes only if that returns false, and the message prints
        // when both return false.
        if (!GameInfoDataManager.GetInstance().useInventory(itemName, 10000) && !GameInfoDataManager.GetInstance().useDontDestoryInventory(itemName))
        {
            print("存储数据里没有找到该道具！！！");
        }
        // DestroyImmediate takes the slot out at once, so childCount below no longer counts it.
        DestroyImmediate(itemRoot.Find(itemName).gameObject);
        // Below five slots scrolling is off and the content snaps back to y = 0, so a list
        // scrolled down does not stay offset once everything fits.
        if (itemRoot.childCount < 5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
            itemRoot.localPosition = new Vector3(itemRoot.localPosition.x, 0, 0);
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        // E.g. going from 5 to 4 items shrinks the height from 480 to 386.
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (94) * itemCount + 10);
    }
    #endregion

    #region
    public void updataItemList()
    {
        intItemList();
    }
    #endregion



    #region
    public void initItemRoot(int item_count)
    {
        // The old slots go at once, so the new ones are the only children and itemCount counts
        // them.
        while (itemRoot.childCount > 0)
        {
            DestroyImmediate(itemRoot.GetChild(0).gameObject);
        }
        // itemCount is set outright here, so after a rebuild it equals the list length.
        itemCount = item_count;
        if (item_count < 5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }

        // Slots start as blank copies of the item template; intItemList names them and sets their
        // sprites afterwards.
        for (int i = 0; i < item_count; i++)
        {
            Transform go = Instantiate(itemClone);
            go.SetParent(itemRoot, false);
            go.gameObject.SetActive(true);
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (94) * item_count + 10);
    }
    #endregion

    #region
    public void clearSeleObj(GameObject go)
    {
        // Clears the highlight on every slot.
        int len = itemRoot.childCount;
        for (int i = 0; i < len; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
    }
    #endregion




    void intItemList()
    {
        List<string> itemList = gameSceneManager.instance.itemList;
        // initItemRoot must run first so GetChild(i) exists for each list index; slot i then takes
        // item i.
        initItemRoot(itemList.Count);
        for (int i = 0; i < itemList.Count; i++)
        {
            Sprite sprite = (Resources.Load("item" + GameManager.cur_level + "/" + itemList[i],typeof(Sprite))as Sprite);
            if (sprite == null)
            {
                // Logs the name with the message, then uses the default sprite so the slot still
                // shows an icon.
                print(itemList[i]);
                print("没有找到资源");
                sprite = (Resources.Load("default", typeof(Sprite)) as Sprite);
            }
            // The slot takes the item's name, which deleItem uses to find it and selectItem passes
            // on to hasEvent.
            itemRoot.GetChild(i).name = itemList[i];
            GameObject img = itemRoot.GetChild(i).Find("daoju").gameObject;
            img.GetComponent<Image>().sprite = sprite;
            NewEventInterface.AddOnEvent(itemRoot.GetChild(i), selectItem, "ButtononClick");
            img.SetActive(true);
        }
    }

    public void selectItem(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");
        // Every highlight is cleared first, so at most one slot shows Image_jihuo afterwards.
        int len = itemRoot.childCount;
        for (int i = 0; i < len; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
        if (tr != null)
        {
            tr.Find("Image_jihuo").gameObject.SetActive(true);
            // A slot still named item counts as no selection: its highlight comes off again and
            // gameSceneManager gets null.
            if (tr.name == "item")
            {
                tr.Find("Image_jihuo").gameObject.SetActive(false);
                gameSceneManager.instance.onSelectItem(null);
                return;
            }
        }
        // Otherwise the chosen slot goes to gameSceneManager, and its name then picks any detail
        // panel.
        gameSceneManager.instance.onSelectItem(tr.gameObject);
        hasEvent(tr.name);
    }

    /// <summary>
    /// 获取道具
    /// </summary>
    /// <param name="itemName"></param>
    public void GetItem(Transform item,string itemName,bool dontDestoryItemByLoad=false)
    {
        // The flag only picks the store; both calls save itemName with the same 10000 argument.
        if (dontDestoryItemByLoad)
        {
            //保存在切换场景后不会被销毁的道具---->因为该道具被保存在缓存里，不发生交互操作，所以删除无效
            GameInfoDataManager.GetInstance().saveDontDestoryInventory(itemName, 10000);
        }
        else
        {
            //保存在切换场景后会被销毁的道具---->所以该道具保存到存储中，也只保存到存储中
            GameInfoDataManager.GetInstance().saveInventory(itemName, 10000);

        }
        // The effect runs on a copy at the same world pose, leaving the passed-in item where it
        // is; reparenting with true keeps the copy on screen where it was.
        item = GameObject.Instantiate(item.gameObject, item.position, item.rotation, item.parent).transform;
        item.SetParent(this.transform,true);
        item.gameObject.SetActive(true);
        // Moves to this object's local origin and grows to 2x together over 0.5 s; the end of the
        // scale tween starts onOver1.
        item.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
        item.DOScale(2f, 0.5f).OnKill(() =>
        {
            onOver1(item, itemName);
        });
    }

    void onOver1(Transform item,string itemName)
    {
        // Shrinks to 0 over 0.5 s while moving toward the inventory; the end of the shrink calls
        // onOver2.
        item.DOScale(0, 0.5f).OnKill(() =>
        {
            onOver2(item, itemName);
        });
        // With the inventory open the target sits beside the slot column at y = 100 - (itemCount -
        // 1) * 100, e.g. 1 item gives 100 and 3 give -100; from 4 items on it is -163. With it
        // closed the target is the beibao button.
        if (itemRootShow.gameObject.activeSelf)
        {
            
            if (itemCount<4)
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, 100-(itemCount-1)*100, 0), 0.5f);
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
    /// Runs once the effect ends: the copy is hidden, gameSceneManager gets the item name, and the
    /// copy is destroyed.
    /// </summary>
    void onOver2(Transform item,string itemName)
    {
        item.gameObject.SetActive(false);
        gameSceneManager.instance.getItem(itemName);
        Destroy(item.gameObject);
    }

    void hasEvent(string name)
    {
        // Checked before the level dispatch, so a name containing zhi opens Event_zhi and can
        // still match a level event too.
        if (name.Contains("zhi"))
        {
            closePanel(zhiOBJ);
            // Unity's object test is false for a destroyed object as well, so a destroyed or
            // hidden panel is loaded again, while a shown one is reused and only sent show.
            if (!zhiOBJ || !zhiOBJ.gameObject.activeSelf)
            {
                zhiOBJ = PanelManager.GetInstance().Load("", "Event_zhi");
            }
            zhiOBJ.SendMessage("show");
        }
        // Level 3 and levels above 6 have no item events.
        if (GameManager.cur_level == 1)
        {
            doScene1Event(name);
        }
        else if (GameManager.cur_level == 2)
        {
            doScene2Event(name);
        }
        else if(GameManager.cur_level==3)
        {

        }
        else if (GameManager.cur_level == 4)
        {

            doScene4Event(name);
        }
        else if (GameManager.cur_level == 5)
        {
            doScene5Event(name);
        }
        else if (GameManager.cur_level == 6)
        {
            doScene6Event(name);
        }
    }

    /// <summary>
    /// Calls lastPanel(false, false) once for each tracked panel that exists, is active and is not
    /// selfobj, so with two other panels open it runs twice; the panel about to be opened is left
    /// alone.
    /// </summary>
    void closePanel(GameObject selfobj)
    {
        if (zhiOBJ && zhiOBJ.gameObject.activeSelf && selfobj != zhiOBJ)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ1 && showOBJ1.gameObject.activeSelf && selfobj != showOBJ1)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ2 && showOBJ2.gameObject.activeSelf && selfobj != showOBJ2)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ3 && showOBJ3.gameObject.activeSelf && selfobj != showOBJ3)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ4 && showOBJ4.gameObject.activeSelf && selfobj != showOBJ4)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ5 && showOBJ5.gameObject.activeSelf && selfobj != showOBJ5)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ6 && showOBJ6.gameObject.activeSelf && selfobj != showOBJ6)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ7 && showOBJ7.gameObject.activeSelf && selfobj != showOBJ7)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ8 && showOBJ8.gameObject.activeSelf && selfobj != showOBJ8)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ9 && showOBJ9.gameObject.activeSelf && selfobj != showOBJ9)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ10 && showOBJ10.gameObject.activeSelf && selfobj != showOBJ10)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
    }


    void doScene1Event(string name)
    {
        if (name == "L1_lazhu")
        {
            closePanel(showOBJ1);
            // A panel already showing is kept; a new one is only created when the slot is empty or
            // its panel hidden.
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_lazhu");
            }
        }
        else if (name == "L1_baise")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_baise");
            }
        }
        

    }

    /// <summary>
    /// Level 4 also uses showOBJ3 besides slots 1 and 2.
    /// </summary>
    void doScene4Event(string name)
    {
        if (name == "L4_lazhu")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_lazhu");
            }
        }
        else if (name == "L4_kongKFH")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_kongKFH");
            }
        } 
        else if (name == "L4_zhen")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf)
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_zhen");
            }
        }

    }

    void doScene2Event(string name)
    {
        if (name == "L2_fangka")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                // The item L2_fangka opens the Event_shoubiao panel.
                showOBJ1 = gameSceneManager.instance.showPanel("Event_shoubiao");
            }
        }
        else if (name == "L2_xiangji")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_xiangji");
            }
        }
    }

    void doScene5Event(string name)
    {
        // Contains matches any name holding this text, not one exact item.
        if (name.Contains("L5_suiTie"))
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tieSui");
            }
            // show is sent every time, also to a panel that was already open.
            showOBJ1.SendMessage("show");
        }
    }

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
}
