/*
 * Keypad code entry. Click1 appends the pressed GameObject's name to cur_numb and shows it in the
 * "InputText" label. check compares once the entry is as long as Answerstr. ReSetBtn, or a wrong
 * full-length entry, clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class jisuanqiPassWord : baseGuizi
{
    public string Answerstr;
    private string nextNumb;
    private int index;
    private string cur_numb;
    private string[] st;
    private Text showText;
    private Transform ReSetBtn;

    bool isOver = false;

    // Use this for initialization
    void Start()
    {
        ReSetBtn = this.transform.Find("ReSetBtn");
        NewEventInterface.AddOnEvent(ReSetBtn, Click, "onClick");
    }

    void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }

        init();
    }

    private void init()
    {
        cur_numb = "";
        // Fetched lazily because OnEnable, which calls init, runs before Start on the first
        // activation.
        if (this.showText == null)
        {
            this.showText = this.transform.Find("InputText").GetComponent<Text>();
        }
        addNumb("");
    }

    protected new void OnEnable()
    {
        init();
    }

    void addNumb(string numb)
    {
        cur_numb += numb;
        this.showText.text = cur_numb;
    }

    public void Click1(GameObject go)
    {
        if (isOver)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        addNumb(go.name);
        check();
    }

    void check()
    {
        // Example with Answerstr "123": "12" waits, "124" clears, and "123" opens if GetCanOp
        // allows. A correct entry is also cleared when GetCanOp is false, and a multi-character
        // button name that overshoots the length clears too.
        if (cur_numb.Length >= Answerstr.Length)
        {
            if (cur_numb == Answerstr &&
                GetCanOp())
            {
                onOpen();
                isOver = true;
                return;
            }
            else
            {
                init();
            }
        }
    }
}
