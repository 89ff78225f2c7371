/*
 * Handles a slot that accepts items: a click on the child named click places the selected item if
 * its name is in the comma-separated useItems list. Placement either shows the itemRoot child of
 * the same name at once, optionally with a pop-in, or flies a clone of the item's daoju child and
 * shows the slot later in onFlyOver. Each placement sends callUseItemMethod to CallObj, writes the
 * put state to SQLManager and usually consumes the item. Either completion path calls onOpen and
 * sets isOver, after which clicks are ignored.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 小玩家 副本 用于通过检测副本是否完成
/// </summary>
public class putItem_op_xwj : baseGuizi
{

    private Transform click_btn;//点击组合
    private Transform itemRoot;//用于放置道具的组合
    [Tooltip("使用道具的名字")]
    public string useItems;//使用的道具名字
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;//调用道具所属的名字
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver;//是否完成

    public bool putFlyAnim;//射出动画
    public bool animPut;//放置动画 默认false听音效
    /// <summary>
    /// Holds the accepted item names from useItems. Matching uses exact string equality, so "a, b"
    /// stores " b" with a space and an object named b never matches. An empty useItems yields one
    /// empty entry.
    /// </summary>
    System.Collections.ArrayList useList = new System.Collections.ArrayList();

    #region event
    public delegate void EventHandler(); //委托 
    /// <summary>
    /// Raised when the selected item is accepted but GetCanOp returns false; nothing is then placed
    /// or recorded.
    /// </summary>
    public event EventHandler cantOPEvent; //事件
    /// <summary>
    /// Raised when a click comes with no item selected or with one not in useList.
    /// </summary>
    public event EventHandler clickEvent; //事件
    #endregion
    /// <summary>
    /// An optional object that is activated on that same non-matching click; it is never hidden
    /// here.
    /// </summary>
    public GameObject noNothingToPutOBJ;
    //-----------------------------------
    void Start()
    {
        // GetOBJ comes from baseGuizi and runs before CallObj is checked below.
        GetOBJ();
        //找到父物体，然后遍历查找子物体名字
        itemRoot = transform.Find("itemRoot");
        click_btn = transform.Find("click");
        // Requires children named itemRoot and click. itemRoot must also hold one child per
        // accepted item name, since Click finds each slot by the item's name.
        NewEventInterface.AddOnEvent(click_btn, Click, "onClick");
        string[] userItemList = useItems.Split(',');
        for (int i = 0; i < userItemList.Length; i++)
        {
            useList.Add(userItemList[i]);
        }
        // A missing CallObj only logs a warning; the click listener is already registered by then.
        if(CallObj == null)
        {
            Debug.LogWarning("请添加场景");return;
        }

    }
    bool canUseItem()
    {
        if(getbool(PanelManager.GetInstance().GetPanel(checkTrans1),checkbool1))
        {
            return false;   
        }
        return true;
    }

    void Click(Transform tr)
    {
        // isOver blocks every later click once either completion path has run.
        if (isOver) return;
        if (tr == click_btn)
        {
            //检测是否使用 是否是使用目标物体
            GameObject selectOBJ = gameSceneManager.instance.GetSelectOBJ();
            // selectOBJ is whatever gameSceneManager reports as selected. A null selection or an
            // unlisted name falls to the else branch.
            if (selectOBJ != null && useList.Contains(selectOBJ.name))
            {
                if (!GetCanOp())
                {
                    if( cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;    
                }
                // The sound plays only after both the name check and the GetCanOp check pass.
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                //选择道具后的显示
                if (putFlyAnim)
                {
                    //创建一个道具
                    Transform itmeTR = selectOBJ.transform.Find("daoju");
                    // The clone is reparented keeping its world position, so it flies from the bar
                    // slot. The move to click_btn.localPosition works because "click" is a direct
                    // child of this transform.
                    Transform ItemClone = GameObject.Instantiate(itmeTR, itmeTR.position, itmeTR.rotation, uiManager.instance.transform);
                    //添加位移动画到玩家点击位置
                    ItemClone.SetParent(transform, true);
                    // The 0.5 s timer matches the 0.5 s move, so the slot named after the item
                    // appears as the clone arrives. The slot Transform is passed as the timer's
                    // object argument.
                    timerManager.GetInstance().addTimer(0.5f, onFlyOver, itemRoot.Find(selectOBJ.name));
                    // DOTween kills a tween when it completes by default, so OnKill destroys the
                    // clone when it lands, or earlier if the tween is killed.
                    ItemClone.DOLocalMove(click_btn.localPosition, 0.5f).OnKill(delegate ()
                    {
                        GameObject.DestroyObject(ItemClone.gameObject);
                    });
                }
                else
                {

                    itemRoot.Find(selectOBJ.name).gameObject.SetActive(true);
                    // With animPut and an Image, the slot is set to transparent and scale 0 at
                    // once. Over 0.3 s it then scales back to 1 with an OutBack overshoot and
                    // fades back in.
                    if (animPut && itemRoot.Find(selectOBJ.name).GetComponent<Image>() != null)
                    {
                        itemRoot.Find(selectOBJ.name).GetComponent<Image>().DOFade(0, 0);
                        itemRoot.Find(selectOBJ.name).DOScale(0, 0f);
                        itemRoot.Find(selectOBJ.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                        itemRoot.Find(selectOBJ.name).GetComponent<Image>().DOFade(1, 0.3f);
                    }
                }
                //执行游戏场景的调用放置道具的接口 
                if(callUseItemMethod != "")
                {
                    // SendMessage passes the item name to the method of that name on CallObj. An
                    // empty callUseItemMethod skips the call.
                    CallObj.gameObject.SendMessage(callUseItemMethod, selectOBJ.name);
                }
                //保存到数据库
                SQLManager.GetInstance().ChangePutItemState(selectOBJ.name, LevelInGame, sceneInGame, true);
                //一切副本达成后挪除道具
                if (!putFlyAnim)
                {
                    // The instant path completes when every itemRoot child is active. The flying
                    // path checks completion in onFlyOver instead.
                    if(checkIsOk())
                    {
                        // With animPut, over runs after 0.5 s so the 0.3 s pop-in finishes first.
                        // Otherwise onOpen and isOver happen at once.
                        if (animPut)
                        {
                            timerManager.GetInstance().addTimer(0.5f, over);
                        }
                        else
                        {
                            onOpen();
                            isOver = true;
                        }
                    }
                }
                // Runs last because selectOBJ is still read above. g1_chuizi always stays in the
                // bar, as does any item when 不销毁道具 is set.
                if (!不销毁道具 && selectOBJ.name != "g1_chuizi")
                    gameSceneManager.instance.useItem(selectOBJ.name, true);//卸载道具 传true还是true  
            }
            else
            {
                if( clickEvent != null)
                {
                    clickEvent();
                }
                //没有选择道具
                if(noNothingToPutOBJ != null)
                {
                    noNothingToPutOBJ.gameObject.SetActive(true);
                }
            }
        }
        if (CallObj == null && CallObjName != "")
        {
            Debug.LogWarning("请添加场景"); return;
        }
    }

    /// <summary>
    /// Timer callback; slot is the slot Transform passed from Click. After a 0.3 s fade the slot
    /// hides again and the evidence is recorded under a PlayerPrefs key and event name per slide.
    /// Unlisted names record nothing.
    /// </summary>
    void onFlyOver(int id,object slot)
    {
        Transform tr = (Transform)slot;
        // The slot becomes visible on arrival. Without animPut or an Image, it simply stays active
        // and nothing is written to PlayerPrefs.
        tr.gameObject.SetActive(true);
        if (animPut && tr.GetComponent<Image>() != null)
        {
            // OnKill runs when this 0.3 s fade ends, so that is when the slot is hidden again and
            // the switch records the evidence.
            tr.GetComponent<Image>().DOFade(1, 0.3f).OnKill(delegate ()
            {
                tr.gameObject.SetActive(false);
                switch (tr.name)
                {
                    case "g1_bolipian_xueye_hailun":
                        PlayerPrefs.SetInt("g1_blq_1", 1);
                        GameManager.GetInstance().setEventIsOk("p4_5_血液");
                        GameManager.GetInstance().showUpdataSJ();
                        break;
                    case "g1_bolipian_zhiwen_haidao":
                        PlayerPrefs.SetInt("g1_blq_5", 1);
                        GameManager.GetInstance().setEventIsOk("p1_5_指纹");
                        GameManager.GetInstance().showUpdataSJ();
                        break;
                    case "g1_bopian_shiwu":
                        PlayerPrefs.SetInt("g1_blq_7", 1);
                        GameManager.GetInstance().setEventIsOk("p3_6_液体版");
                        GameManager.GetInstance().showUpdataSJ();
                        break;
                    case "g1_bolipian_xueye_luodeni":
                        PlayerPrefs.SetInt("g1_blq_2", 1);
                        GameManager.GetInstance().setEventIsOk("p1_7_血迹");
                        GameManager.GetInstance().showUpdataSJ();
                        break;
                    case "g1_bolipian_zhiwen_faerman":
                        PlayerPrefs.SetInt("g1_blq_4", 1);
                        GameManager.GetInstance().setEventIsOk("p4_6_指纹");
                        GameManager.GetInstance().showUpdataSJ();
                        break;
                    case "g1_bolipian_xueye_xinuo":
                        PlayerPrefs.SetInt("g1_blq_3", 1);
                        GameManager.GetInstance().setEventIsOk("p6_4_血液");
                        GameManager.GetInstance().showUpdataSJ();
                        break;
                    case "g1_bolipian_zhiwen_wanda":
                        PlayerPrefs.SetInt("g1_blq_6", 1);
                        GameManager.GetInstance().setEventIsOk("p5_5_指纹");
                        GameManager.GetInstance().showUpdataSJ();
                        break;
                    default:
                        break;
                }


            });
        }
        
        // Completion is checked right away, not after the fade. Click wrote this item's put state
        // to SQLManager before the timer started, so the last slide completes here.
        if(isPutOver())
        {
            if( animPut)
            {
                // The 0.3 s delay lets the fade above end before onOpen runs.
                timerManager.GetInstance().addTimer(0.3f, over);
            }
            else
            {
                onOpen();
                isOver = true;
            }
        }
    }

    /// <summary>
    /// Returns true only when all seven named slides are recorded for this level and scene,
    /// whatever useItems or itemRoot hold.
    /// </summary>
    bool isPutOver()
    {
        if(SQLManager.GetInstance().GetPutItemState("g1_bolipian_xueye_hailun", LevelInGame, sceneInGame) &&
            SQLManager.GetInstance().GetPutItemState("g1_bolipian_xueye_luodeni", LevelInGame, sceneInGame) &&
            SQLManager.GetInstance().GetPutItemState("g1_bolipian_xueye_xinuo", LevelInGame, sceneInGame)&&
            SQLManager.GetInstance().GetPutItemState("g1_bolipian_zhiwen_faerman", LevelInGame, sceneInGame) &&
            SQLManager.GetInstance().GetPutItemState("g1_bolipian_zhiwen_haidao", LevelInGame, sceneInGame) &&
            SQLManager.GetInstance().GetPutItemState("g1_bolipian_zhiwen_wanda", LevelInGame, sceneInGame) &&
            SQLManager.GetInstance().GetPutItemState("g1_bopian_shiwu", LevelInGame, sceneInGame))
            return true;
        return false;
    }

    /// <summary>
    /// Timer callback; its id and object arguments are ignored.
    /// </summary>
    void over(int ID,object obj)
    {
        onOpen();
        isOver = true;
    }

    /// <summary>
    /// Returns true when every direct child of itemRoot is active; an empty itemRoot counts as
    /// complete.
    /// </summary>
    bool checkIsOk()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if(!itemRoot.GetChild(i).gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }
}
