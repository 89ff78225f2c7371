/*
 * A sequence lock: the player presses digit buttons in order, a pointer turns to each pressed
 * digit, and the lock opens after the whole answer sequence is entered. Start picks the answer
 * from Answerstrs by the PlayerPrefs index rundom_numb, splits it into answerDigits and registers
 * restartClick. Click1 turns the pointer and asks check about the pressed digit; a correct digit
 * that is not the last moves index on, and every other result sends Click1 to init, which puts
 * index back to 0.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 寻找密码，，
/// </summary>
public class click_by_one_by_g1_czs : baseGuizi
{
    /// <summary>
    /// Candidate answers, each a comma-separated list of digits.
    /// </summary>
    public string[] Answerstrs;
    public string Answerstr;//答案所有数字
    string nextNumb;
    /// <summary>
    /// Position in answerDigits of the next digit expected.
    /// </summary>
    int index = 0;
    string[] answerDigits;
    bool isOver;
    bool isInit;
    Transform item;
    Transform reStart;
    void Start()
    {
        // PlayerPrefs key rundom_numb must hold a valid index into Answerstrs, since the fallback
        // -1 lies outside any array.
        Answerstr = Answerstrs[PlayerPrefs.GetInt("rundom_numb", -1)];
        if (Answerstr != "")
        {
            answerDigits = Answerstr.Split(',');
            index = 0;
        }
        item = transform.Find("item");
        reStart = transform.Find("reStart");
        NewEventInterface.AddOnEvent(reStart, restartClick);
        isInit = true;
    }
    void init()
    {
        index = 0;
    }
    void rotatePointer(int numb)
    {
        // Each digit is 45 degrees clockwise from digit 1: e.g. 3 gives (3 - 1) * -45 = -90
        // degrees, and 0 gives +45.
        item.transform.DOLocalRotate(new Vector3(0, 0, (numb - 1) * -45), 0.1f);
    }
    new void OnEnable()
    {
        base.OnEnable();
        // Resets only when neither flag is set; once Start has run, re-enabling keeps the digits
        // entered so far.
        if (isOver || isInit)
        {
            return;
        }
        init();
    }
    void restartClick(Transform tr)
    {
        init();
        // Restart also turns the pointer back to 0 degrees.
        item.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f);
    }
    public void Click1(GameObject go)
    {
        if (isOver)
        {
            return;
        }
        rotatePointer(int.Parse(go.name));
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Buttons are matched by GameObject name; a name that is not a number already makes
        // int.Parse in the rotatePointer call throw.
        if (go.name == "1") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "2") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "3") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "4") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "5") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "6") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "7") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "8") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "9") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "0") { if (check(go.name)) { return; } init(); return; }

    }
    /// <summary>
    /// The answer string must be non-empty, because answerDigits is only filled when it is.
    /// </summary>
    bool check(string numb)
    {
        // Example with answer 3,1,4: pressing 3 and then 1 moves index to 2, each returning true;
        // pressing 4 then opens when GetCanOp allows and returns false.
        if (int.Parse(answerDigits[index]) == int.Parse(numb))
        {
            if (index == answerDigits.Length - 1)
            {
                print(11);
                if (GetCanOp())
                {
                    onOpen();
                    isOver = true;
                }
                return false;
            }
            else
            {
                index++;
                return true;
            }
        }
        else
        {
            return false;
        }
    }
}
