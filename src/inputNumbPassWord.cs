/*
 * Implements a combination lock of up to eight digit wheels. Start looks up child objects "1" to
 * "8", keeps each one it finds together with its "Text" label, and routes that child's clicks to
 * Click. Every accepted click advances that wheel by one, wrapping 9 to 0. check then compares the
 * first btnCount labels with a1 onward. On a full match, success calls onOpen when GetCanOp allows
 * and sets isOver, after which clicks are ignored. OnEnable sets every found wheel back to "0",
 * but only once Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class inputNumbPassWord : baseGuizi
{
    /// <summary>
    /// Chooses how many leading wheels check compares, from 1 to 8; any other value matches no
    /// branch, so the lock can never open.
    /// </summary>
    public int btnCount;

    /// <summary>
    /// Children "1" to "8" found in Start; a null entry means that wheel does not exist, and its
    /// textN field is then never set.
    /// </summary>
    private Transform btn1;
    private Transform btn2;
    private Transform btn3;
    private Transform btn4;
    private Transform btn5;
    private Transform btn6;
    private Transform btn7;
    private Transform btn8;
    private Transform Mask;

    private Text text1;
    private Text text2;
    private Text text3;
    private Text text4;
    private Text text5;
    private Text text6;
    private Text text7;
    private Text text8;

    /// <summary>
    /// Expected wheel labels, compared with == against the displayed text, so each must be written
    /// exactly as a single digit such as "7"; "07" or " 7" never match.
    /// </summary>
    public string a1;
    public string a2;
    public string a3;
    public string a4;
    public string a5;
    public string a6;
    public string a7;
    public string a8;

    /// <summary>
    /// Set when the lock opens; nothing in the shown code clears it, so re-enabling resets the
    /// digits but not the lock state.
    /// </summary>
    private bool isOver;
    private bool isInit;

    protected new void OnEnable()
    {
        base.OnEnable();

        // Unity calls OnEnable before Start on the first activation, when the textN fields are
        // still null; isInit skips the reset until Start has wired them up.
        if (isInit)
        {
            if (btn1)
            {
                text1.text = "0";
            }
            if (btn2)
            {
                text2.text = "0";
            }
            if (btn3)
            {
                text3.text = "0";
            }
            if (btn4)
            {
                text4.text = "0";
            }
            if (btn5)
            {
                text5.text = "0";
            }
            if (btn6)
            {
                text6.text = "0";
            }
            if (btn7)
            {
                text7.text = "0";
            }
            if (btn8)
            {
                text8.text = "0";
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Transform.Find looks among children by name and returns null when none matches, which is
        // what the later if-checks rely on.
        btn1 = this.transform.Find("1");
        btn2 = this.transform.Find("2");
        btn3 = this.transform.Find("3");
        btn4 = this.transform.Find("4");
        btn5 = this.transform.Find("5");
        btn6 = this.transform.Find("6");
        btn7 = this.transform.Find("7");
        btn8 = this.transform.Find("8");
        Mask = this.transform;

        if (btn1)
        {
            // A found wheel must have a child named "Text" with a Text component, otherwise
            // GetComponent is called on null here.
            text1 = this.transform.Find("1/Text").GetComponent<Text>();
            // Click later tells the wheels apart by comparing the transform it receives with btn1
            // to btn8.
            NewEventInterface.AddOnEvent(btn1, Click, "onClick");
        }
        if (btn2)
        {
            text2 = this.transform.Find("2/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn2, Click, "onClick");
        }
        if (btn3)
        {
            text3 = this.transform.Find("3/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn3, Click, "onClick");
        }
        if (btn4)
        {
            text4 = this.transform.Find("4/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn4, Click, "onClick");
        }
        if (btn5)
        {
            text5 = this.transform.Find("5/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn5, Click, "onClick");
        }
        if (btn6)
        {
            text6 = this.transform.Find("6/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn6, Click, "onClick");
        }
        if (btn7)
        {
            text7 = this.transform.Find("7/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn7, Click, "onClick");
        }
        if (btn8)
        {
            text8 = this.transform.Find("8/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn8, Click, "onClick");
        }
        // Set last so that OnEnable only resets labels after every textN for found wheels has been
        // assigned.
        isInit = true;
    }

    public void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }
        // The sound plays for every click while the lock still takes input, before the digit
        // changes.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        // Each branch parses the label, so it must hold an integer; on the first activation the
        // label keeps the text it had in the scene. Example: "4" becomes "5", and "9" wraps to
        // "0".
        if (tr == btn1)
        {
            if (int.Parse(text1.text) == 9)
            {
                text1.text = 0.ToString();
            }
            else
            {
                text1.text = (int.Parse(text1.text) + 1).ToString();
            }
        }
        else if (tr == btn2)
        {
            if (int.Parse(text2.text) == 9)
            {
                text2.text = 0.ToString();
            }
            else
            {
                text2.text = (int.Parse(text2.text) + 1).ToString();
            }
        }
        else if (tr == btn3)
        {
            if (int.Parse(text3.text) == 9)
            {
                text3.text = 0.ToString();
            }
            else
            {
                text3.text = (int.Parse(text3.text) + 1).ToString();
            }
        }
        else if (tr == btn4)
        {
            if (int.Parse(text4.text) == 9)
            {
                text4.text = 0.ToString();
            }
            else
            {
                text4.text = (int.Parse(text4.text) + 1).ToString();
            }
        }
        else if (tr == btn5)
        {
            if (int.Parse(text5.text) == 9)
            {
                text5.text = 0.ToString();
            }
            else
            {
                text5.text = (int.Parse(text5.text) + 1).ToString();
            }
        }
        else if (tr == btn6)
        {
            if (int.Parse(text6.text) == 9)
            {
                text6.text = 0.ToString();
            }
            else
            {
                text6.text = (int.Parse(text6.text) + 1).ToString();
            }
        }
        else if (tr == btn7)
        {
            if (int.Parse(text7.text) == 9)
            {
                text7.text = 0.ToString();
            }
            else
            {
                text7.text = (int.Parse(text7.text) + 1).ToString();
            }
        }
        else if (tr == btn8)
        {
            if (int.Parse(text8.text) == 9)
            {
                text8.text = 0.ToString();
            }
            else
            {
                text8.text = (int.Parse(text8.text) + 1).ToString();
            }
        }

        // Runs after every click, so the lock opens on the click that completes the combination.
        check();
    }

    /// <summary>
    /// A mismatch does nothing and leaves the wheels as they are. Example: btnCount 3 with a1 "1",
    /// a2 "2", a3 "3" opens when the wheels read 1, 2, 3, whatever wheels 4 to 8 show. Wheels 1 to
    /// btnCount must exist, since their labels are read without a null check.
    /// </summary>
    private void check()
    {
        if (btnCount == 1)
        {
            if (text1.text == a1)
            {
                success();
                return;
            }
        }
        else if (btnCount == 2)
        {
            if (text1.text == a1 &&
                text2.text == a2)
            {
                success();
                return;
            }
        }
        else if (btnCount == 3)
        {
            if (text1.text == a1 &&
                text2.text == a2 &&
                text3.text == a3)
            {
                success();
                return;
            }
        }
        else if (btnCount == 4)
        {
            if (text1.text == a1 &&
                text2.text == a2 &&
                text3.text == a3 &&
                text4.text == a4)
            {
                success();
                return;
            }
        }
        else if (btnCount == 5)
        {
            if (text1.text == a1 &&
                text2.text == a2 &&
                text3.text == a3 &&
                text4.text == a4 &&
                text5.text == a5)
            {
                success();
                return;
            }
        }
        else if (btnCount == 6)
        {
            if (text1.text == a1 &&
                text2.text == a2 &&
                text3.text == a3 &&
                text4.text == a4 &&
                text5.text == a5 &&
                text6.text == a6)
            {
                success();
                return;
            }
        }
        else if (btnCount == 7)
        {
            if (text1.text == a1 &&
                text2.text == a2 &&
                text3.text == a3 &&
                text4.text == a4 &&
                text5.text == a5 &&
                text6.text == a6 &&
                text7.text == a7)
            {
                success();
                return;
            }
        }
        else if (btnCount == 8)
        {
            if (text1.text == a1 &&
                text2.text == a2 &&
                text3.text == a3 &&
                text4.text == a4 &&
                text5.text == a5 &&
                text6.text == a6 &&
                text7.text == a7 &&
                text8.text == a8)
            {
                success();
                return;
            }
        }
    }

    private void success()
    {
        // When GetCanOp is false, isOver stays false and the wheels stay usable; only a console
        // print happens.
        if (GetCanOp())
        {
            onOpen();
            isOver = true;
        }
        else
        {
            print(1212);
        }
    }
}
