/*
 * A counting puzzle with three bars, root1 to root3, each showing its count as that many lit
 * children. init sets the counts to 2, 5 and 4 on Start and on every later enable, and changeValue
 * redraws the bars. Click applies the pressed button's fixed adds and subtracts, each kept within
 * 0 to 6, redraws, and opens when the counts reach 4, 2 and 4 and GetCanOp allows. The restart
 * button goes through Click too and only restores the start counts.
 */
using UnityEngine;
public class g1_btnClickGame : baseGuizi
{
    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform root1;
    Transform root2;
    Transform root3;
    Transform reStartBtn;
    int count1;
    int count2;
    int count3;
    /// <summary>
    /// Keeps OnEnable from calling init before Start has found the roots.
    /// </summary>
    bool isInit;
    // Use this for initialization
    void Start()
    {
        btn1 = transform.Find("btn1");
        btn2 = transform.Find("btn2");
        btn3 = transform.Find("btn3");
        root1 = transform.Find("root1");
        root2 = transform.Find("root2");
        root3 = transform.Find("root3");
        reStartBtn = transform.Find("reStart");
        NewEventInterface.AddOnEvent(btn1, Click);
        NewEventInterface.AddOnEvent(btn2, Click);
        NewEventInterface.AddOnEvent(btn3, Click);
        NewEventInterface.AddOnEvent(reStartBtn, Click);
        init();
        isInit = true;
    }
    new void OnEnable()
    {
        base.OnEnable();
        if (!isInit)
        {
            return;
        }
        init();
    }
    void init()
    {
        // Start counts; the restart branch in Click repeats these values, so both must change
        // together.
        count1 = 2;
        count2 = 5;
        count3 = 4;
        changeValue();
    }
    void changeValue()
    {
        // Switching every child off first is what lets a smaller count show on screen.
        for (int i = 0; i < root1.childCount; i++)
        {
            root1.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < root2.childCount; i++)
        {
            root2.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < root3.childCount; i++)
        {
            root3.GetChild(i).gameObject.SetActive(false);
        }
        // Each count must not exceed its root's child count, since the first countN children are
        // lit by index.
        for (int i = 0; i < count1; i++)
        {
            root1.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = 0; i < count2; i++)
        {
            root2.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = 0; i < count3; i++)
        {
            root3.GetChild(i).gameObject.SetActive(true);
        }
    }
    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn1)
        {
            // Each step is clamped to 0 to 6, e.g. count1 at 5 plus three adds gives 6, not 8.
            addNumb(1);
            addNumb(1);
            addNumb(1);
            deleNumb(2);
            deleNumb(2);
        }
        else if (tr == btn2)
        {
            // btn2 takes 1 from count3 and 2 from count1.
            deleNumb(3);
            deleNumb(1);
            deleNumb(1);
        }
        else if (tr == btn3)
        {
            // btn3 adds 2 to count3 and 1 to count2.
            addNumb(3);
            addNumb(3);
            addNumb(2);
        }
        else if (tr == reStartBtn)
        {
            count1 = 2;
            count2 = 5;
            count3 = 4;
        }
        changeValue();
        // One solution from 2,5,4: btn2, btn1, btn1, btn2, btn3 give 0,5,3 then 3,3,3 then 6,1,3
        // (count1 clamped at 6) then 4,1,2 then 4,2,4.
        if (count1 == 4 && count2 == 2 && count3 == 4)
        {
            if (GetCanOp())
            {
                onOpen();
            }
        }
    }
    /// <summary>
    /// Raises a count by one up to 6; indexes other than 1 to 3 reach default and change nothing.
    /// </summary>
    void addNumb(int numbIndex)
    {
        switch (numbIndex)
        {
            case 1:
                if (count1 < 6)
                {
                    count1++;
                }
                break;
            case 2:
                if (count2 < 6)
                {
                    count2++;
                }
                break;
            case 3:
                if (count3 < 6)
                {
                    count3++;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Lowers a count by one down to 0, so two deletes on a count of 1 leave 0.
    /// </summary>
    void deleNumb(int numbIndex)
    {
        switch (numbIndex)
        {
            case 1:
                if (count1 > 0)
                {
                    count1--;
                }
                break;
            case 2:
                if (count2 > 0)
                {
                    count2--;
                }
                break;
            case 3:
                if (count3 > 0)
                {
                    count3--;
                }
                break;
            default:
                break;
        }
    }

}
