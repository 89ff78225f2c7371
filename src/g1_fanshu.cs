/*
 * A slot that takes one inventory item and then acts as an opener. Start registers Click on the
 * click child and, when the saved state says useItemName was already placed, shows the placed item
 * under itemRoot at once. A click with the item already placed, or with no matching item selected,
 * plays a sound and tries to open. A click with the matching item selected flies a copy to the
 * button, saves the placed state, passes the item to gameSceneManager.useItem, and half a second
 * later onFlyOver shows the placed item and sets hasZhi.
 */
using UnityEngine;
using DG.Tweening;
public class g1_fanshu : baseGuizi
{
    Transform clickBtn; //点击按钮
    Transform itemRoot;
    public bool heidByClickBtn;  //使用时是否隐藏
    public bool isBtnClick;//是不是直接与按钮交互
    public string useItemName;//使用物品
    public string put_Over_change_string;//function,floor,guiziid
    public GameObject showOBJ;//显示
    /// <summary>
    /// True once the item sits in the slot, from the saved state in Start or from onFlyOver; it
    /// routes clicks to the open path.
    /// </summary>
    bool hasZhi;
    void Start()
    {
        clickBtn = transform.Find("click");
        itemRoot = transform.Find("itemRoot");
        if (isBtnClick)
        {
            // isBtnClick only changes the extra argument passed to AddOnEvent.
            NewEventInterface.AddOnEvent(clickBtn, Click, "ButtononClick");
        }
        else
        {
            NewEventInterface.AddOnEvent(clickBtn, Click);
        }
        // With an empty useItemName nothing is looked up and hasZhi stays false.
        if (useItemName != "")
        {
            if (SQLManager.GetInstance().GetPutItemState(useItemName, LevelInGame, sceneInGame))
            {
                hasZhi = true;
                itemRoot.Find(useItemName).gameObject.SetActive(true);
            }
        }
    }
    public void Click(Transform tr)
    {
        if (tr == clickBtn)
        {
            useZhi();
        }
    }
    void openGuizi()
    {
        if (GetCanOp())
        {
            onOpen();
        }
    }
    void useZhi()
    {
        if (hasZhi)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            openGuizi();
        }
        else
        {
            GameObject go = gameSceneManager.instance.GetSelectOBJ();
            if (go != null && useItemName == go.name)
            {
                Transform tr = go.transform.Find("daoju");
                // The copy is made under the UI root at the item's world position, then moved
                // under this slot with worldPositionStays false, so it keeps its local values
                // before tweening to the button.
                Transform ItemClone = Instantiate(tr, tr.position, tr.rotation, uiManager.instance.transform);
                ItemClone.SetParent(transform, false);
                // The timer and the move both last 0.5 seconds, so the placed item appears as the
                // copy arrives; the itemRoot child named like the item is passed along as the
                // timer payload.
                timerManager.GetInstance().addTimer(0.5f, onFlyOver, itemRoot.Find(go.name));
                ItemClone.DOLocalMove(clickBtn.localPosition, 0.5f).OnKill(() =>
                {
                    DestroyObject(ItemClone.gameObject);
                });
                SQLManager.GetInstance().ChangePutItemState(go.name, LevelInGame, sceneInGame, true);
                gameSceneManager.instance.useItem(go.name, true);//隐藏

                // put_Over_change_string needs at least three comma-separated integers; the first
                // three go to SaveOverGuiZi with 1.
                if (put_Over_change_string != "")
                {
                    string[] strs = put_Over_change_string.Split(',');
                    for (int i = 0; i < strs.Length; i++)
                    {
                        SQLManager.GetInstance().SaveOverGuiZi(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]), 1);
                    }
                }
                if (showOBJ)
                {
                    showOBJ.gameObject.SetActive(true);
                }
                
            }
            else
            {

                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                openGuizi();
            }
        }

    }
    /// <summary>
    /// Shows the itemRoot child passed to addTimer; hasZhi turns true only here, half a second
    /// after placing.
    /// </summary>
    void onFlyOver(int id, System.Object slot)
    {
        ((Transform)slot).gameObject.SetActive(true);
        hasZhi = true;
    }
}
