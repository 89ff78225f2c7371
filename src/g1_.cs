/*
 * A lights puzzle: five buttons each switch a fixed set of lamps, the children of root named 1 to
 * 5, on or off, and the lock opens once every child of root is active. Start finds the buttons,
 * registers Click on the five buttons and reStartBtnClick on the restart button. Click applies the
 * pressed button's pattern, then check scans root and calls onOpen when GetCanOp allows.
 */
using UnityEngine;

/// <summary>
/// 可以关灯
/// </summary>
public class g1_ : baseGuizi
{
    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform btn4;
    Transform btn5;
    Transform root;
    Transform reStartBtn;
    // Use this for initialization
    void Start()
    {
        btn1 = transform.Find("btn1");
        btn2 = transform.Find("btn2");
        btn3 = transform.Find("btn3");
        btn4 = transform.Find("btn4");
        btn5 = transform.Find("btn5");
        root = transform.Find("root");
        reStartBtn = transform.Find("reStartBtn");
        NewEventInterface.AddOnEvent(btn1, Click);
        NewEventInterface.AddOnEvent(btn2, Click);
        NewEventInterface.AddOnEvent(btn3, Click);
        NewEventInterface.AddOnEvent(btn4, Click);
        NewEventInterface.AddOnEvent(btn5, Click);
        NewEventInterface.AddOnEvent(reStartBtn, reStartBtnClick);
    }
    void reStartBtnClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Restart turns every lamp off rather than back to a preset pattern.
        for (int i = 0; i < root.childCount; i++)
        {
            root.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Patterns overlap, so order matters: from all off, btn3, btn4, btn2, btn1 light 3 and 5, then
    /// 4, then 2 while turning 1 off, and finally 1, leaving all five on.
    /// </summary>
    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn1)
        {
            openRoot(1);
        }
        else if (tr == btn2)
        {
            openRoot(2);
            openRoot(3);
            closeRoot(1);
        }
        else if (tr == btn3)
        {
            openRoot(5);
            openRoot(3);
            closeRoot(4);
        }
        else if (tr == btn4)
        {
            openRoot(4);
            closeRoot(2);
        }
        else if (tr == btn5)
        {

            openRoot(2);
            openRoot(5);
            closeRoot(3);
        }

        check();

    }
    void oproot(int numb)
    {
        if (root.Find("" + numb).gameObject.activeSelf)
        {
            closeRoot(numb);
        }
        else
        {
            openRoot(numb);
        }
    }
    void openRoot(int numb)
    {
        // The lamp child must exist under root, since the Find result is used directly.
        root.Find("" + numb).gameObject.SetActive(true);
    }
    void closeRoot(int numb)
    {
        root.Find("" + numb).gameObject.SetActive(false);
    }
    /// <summary>
    /// Returns at the first inactive lamp, so onOpen is attempted only when none is off.
    /// </summary>
    void check()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            if (!root.GetChild(i).gameObject.activeSelf) { return; }
        }
        if (GetCanOp())
        {
            onOpen();
        }
    }

}
