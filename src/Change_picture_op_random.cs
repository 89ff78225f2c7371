/*
 * A picture-combination lock: up to nine child buttons named "1" to "9" each step through numbered
 * pictures when clicked, and the lock opens once the first btnCount of them show the answer. Start
 * picks one comma-separated answer row from ans by the stored PlayerPrefs index "rundom_numb_1",
 * copies the start values into the lock counters, finds the buttons and runs init, which registers
 * Click1 on each and shows its start picture. Click1 advances only the clicked button's counter
 * and hands it to changePassWord, which swaps the visible picture, plays a sound and compares the
 * counters with the answers. A full match goes to success, which sets isOpen when GetCanOp allows;
 * after that, changePassWord ignores every call and OnEnable stops resetting the counters.
 */
using UnityEngine;

public class Change_picture_op_random : baseGuizi
{
    Transform item_btn1;
    Transform item_btn2;
    Transform item_btn3;
    Transform item_btn4;
    Transform item_btn5;
    Transform item_btn6;
    Transform item_btn7;
    Transform item_btn8;
    Transform item_btn9;
    /// <summary>
    /// How many buttons, counted from button 1, take part in the answer check; values outside 1 to
    /// 9 make changePassWord check nothing. It also decides whether Start parses a fifth answer
    /// entry.
    /// </summary>
    public int btnCount;

    /// <summary>
    /// Highest picture number a button reaches before wrapping back to 1; each button needs picture
    /// children named 1 up to MAXImage for clicks to find.
    /// </summary>
    public int MAXImage;
    /// <summary>
    /// Start picture per button, copied into lock1 to lock9 in Start and again on each re-enable
    /// while the lock is still closed.
    /// </summary>
    public int start1;
    public int start2;
    public int start3;
    public int start4;
    public int start5;
    public int start6;
    public int start7;
    public int start8;
    public int start9;
    /// <summary>
    /// Expected picture per button. Start parses a1 to a4, and a5 only when btnCount is over 4; a6
    /// to a9 keep whatever value they already hold.
    /// </summary>
    public int a1;
    public int a2;
    public int a3;
    public int a4;
    public int a5;
    public int a6;
    public int a7;
    public int a8;
    public int a9;
    /// <summary>
    /// Set once the lock has opened; from then on changePassWord returns at once and OnEnable skips
    /// the reset.
    /// </summary>
    bool isOpen;
    /// <summary>
    /// Marks that Start has run, so OnEnable, which Unity calls before Start on first activation,
    /// does not reset or call init while the button fields are still unset.
    /// </summary>
    bool isInit;
    /// <summary>
    /// Current picture number shown by each button.
    /// </summary>
    int lock1;
    int lock2;
    int lock3;
    int lock4;
    int lock5;
    int lock6;
    int lock7;
    int lock8;
    int lock9;
    /// <summary>
    /// Answer rows, each a comma-separated list of integers; the row used is chosen by the stored
    /// PlayerPrefs index.
    /// </summary>
    public string[] ans;
    void Start()
    {
        // The row index comes from PlayerPrefs key rundom_numb_1 (0 when unset) and must fall
        // inside ans; the row needs at least four integer entries, or five when btnCount is over
        // 4, or the parsing below throws.
        string[] str = ans[PlayerPrefs.GetInt("rundom_numb_1", 0)].Split(',');
        a1 = int.Parse(str[0]);
        a2 = int.Parse(str[1]);
        a3 = int.Parse(str[2]);
        a4 = int.Parse(str[3]);
        if (btnCount > 4)
        {
            a5 = int.Parse(str[4]);
        }
        lock1 = start1;
        lock2 = start2;
        lock3 = start3;
        lock4 = start4;
        lock5 = start5;
        lock6 = start6;
        lock7 = start7;
        lock8 = start8;
        lock9 = start9;
        // Buttons are found by child name; missing ones stay null, are skipped by init and never
        // match in Click1.
        item_btn1 = transform.Find("1");
        item_btn2 = transform.Find("2");
        item_btn3 = transform.Find("3");
        item_btn4 = transform.Find("4");
        item_btn5 = transform.Find("5");
        item_btn6 = transform.Find("6");
        item_btn7 = transform.Find("7");
        item_btn8 = transform.Find("8");
        item_btn9 = transform.Find("9");


        init();

        isInit = true;

    }
    /// <summary>
    /// Runs base.OnEnable on every activation; while the lock is initialised and still closed it
    /// restores the start pictures, so leaving and coming back discards partial progress.
    /// showPassBtn runs on every enable, including the first one before Start.
    /// </summary>
    new void OnEnable()
    {
        base.OnEnable();
        if (isInit && !isOpen)
        {
            lock1 = start1;
            lock2 = start2;
            lock3 = start3;
            lock4 = start4;
            lock5 = start5;
            lock6 = start6;
            lock7 = start7;
            lock8 = start8;
            lock9 = start9;
            init();

        }
        showPassBtn();
    }
    /// <summary>
    /// Registers Click1 on each found button and shows its current picture in init mode, which
    /// skips the sound and answer check and tolerates a missing picture child.
    /// </summary>
    void init()
    {
        if (item_btn1)
        {

            NewEventInterface.AddOnEvent(item_btn1, Click1);

            changePassWord(item_btn1.gameObject, lock1, true);
        }
        if (item_btn2)
        {

            NewEventInterface.AddOnEvent(item_btn2, Click1);

            changePassWord(item_btn2.gameObject, lock2, true);
        }
        if (item_btn3)
        {

            NewEventInterface.AddOnEvent(item_btn3, Click1);

            changePassWord(item_btn3.gameObject, lock3, true);
        }
        if (item_btn4)
        {

            NewEventInterface.AddOnEvent(item_btn4, Click1);
            changePassWord(item_btn4.gameObject, lock4, true);
        }
        if (item_btn5)
        {

            NewEventInterface.AddOnEvent(item_btn5, Click1);

            changePassWord(item_btn5.gameObject, lock5, true);
        }
        if (item_btn6)
        {

            NewEventInterface.AddOnEvent(item_btn6, Click1);

            changePassWord(item_btn6.gameObject, lock6, true);
        }
        if (item_btn7)
        {

            NewEventInterface.AddOnEvent(item_btn7, Click1);

            changePassWord(item_btn7.gameObject, lock7, true);
        }
        if (item_btn8)
        {

            NewEventInterface.AddOnEvent(item_btn8, Click1);

            changePassWord(item_btn8.gameObject, lock8, true);
        }
        if (item_btn9)
        {

            NewEventInterface.AddOnEvent(item_btn9, Click1);

            changePassWord(item_btn9.gameObject, lock9, true);
        }
    }
    /// <summary>
    /// Identifies the clicked button by reference and advances only its counter, wrapping after
    /// MAXImage; e.g. with MAXImage 4 a button at 4 goes to 5, equals MAXImage + 1 and becomes 1.
    /// The new value then goes to changePassWord, which runs the answer check.
    /// </summary>
    public void Click1(Transform tr)
    {
        GameObject go = tr.gameObject;

        if (tr == item_btn1)
        {
            lock1++;
            if (lock1 == MAXImage + 1)
            {
                lock1 = 1;
            }
            changePassWord(go, lock1);

        }
        if (tr == item_btn2)
        {
            lock2++;
            if (lock2 == MAXImage + 1)
            {
                lock2 = 1;
            }
            changePassWord(go, lock2);

        }
        if (tr == item_btn3)
        {
            lock3++;
            if (lock3 == MAXImage + 1)
            {
                lock3 = 1;
            }
            changePassWord(go, lock3);

        }
        if (tr == item_btn4)
        {
            lock4++;
            if (lock4 == MAXImage + 1)
            {
                lock4 = 1;
            }
            changePassWord(go, lock4);

        }
        if (tr == item_btn5)
        {
            lock5++;
            if (lock5 == MAXImage + 1)
            {
                lock5 = 1;
            }
            changePassWord(go, lock5);

        }
        if (tr == item_btn6)
        {
            lock6++;
            if (lock6 == MAXImage + 1)
            {
                lock6 = 1;
            }
            changePassWord(go, lock6);

        }
        if (tr == item_btn7)
        {
            lock7++;
            if (lock7 == MAXImage + 1)
            {
                lock7 = 1;
            }
            changePassWord(go, lock7);

        }
        if (tr == item_btn8)
        {
            lock8++;
            if (lock8 == MAXImage + 1)
            {
                lock8 = 1;
            }
            changePassWord(go, lock8);

        }
        if (tr == item_btn9)
        {
            lock9++;
            if (lock9 == MAXImage + 1)
            {
                lock9 = 1;
            }
            changePassWord(go, lock9);

        }

    }
    void changePassWord(GameObject go, int numb, bool init = false)
    {
        // Once open, pictures stay frozen, including during the init calls.
        if (isOpen)
        {
            return;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Init mode returns before the sound and the answer check, so showing the start pictures
        // can never open the lock.
        if (init)
        {
            if (go.transform.Find("" + numb))
            {
                go.transform.Find("" + numb).gameObject.SetActive(true);
            }
            return;
        }

        // Outside init mode the picture child must exist, since the Find result is used directly.
        go.transform.Find("" + numb).gameObject.SetActive(true);
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Compares the first btnCount counters with a1 onwards; e.g. with btnCount 3, counters 2,
        // 4, 1 against answers 2, 4, 1 call success, and buttons 4 to 9 are not looked at.
        if (btnCount==1)
        {
            if (lock1 == a1)
            {
                success();
            }
            return;
        }
        if (btnCount == 2)
        {
            if (lock1 ==a1&& lock2==a2)
            {
                success();
            }
            return;
        }
        if (btnCount == 3)
        {
            if (lock1 == a1 && lock2 == a2&& lock3==a3 )
            {
                success();
            }
            return;
        }
        if (btnCount == 4)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3&&lock4==a4)
            {
                success();
            }
            return;
        }
        if (btnCount == 5)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4&&lock5==a5)
            {
                success();
            }
            return;
        }
        if (btnCount == 6)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4&&lock5==a5&&lock6==a6)
            {
                success();
            }
            return;
        }
        if (btnCount == 7)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6&&lock7==a7)
            {
                success();
            }
            return;
        }
        if (btnCount == 8)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7&&lock8==a8)
            {
                success();
            }
            return;
        }
        if (btnCount == 9)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7 && lock8 == a8&&lock9==a9)
            {
                success();
            }
            return;
        }

    }
    /// <summary>
    /// isOpen is set only when GetCanOp returns true, so a refused opening leaves the lock active
    /// and a later matching click tries again.
    /// </summary>
    void success()
    {
        if (GetCanOp())
        {
            onOpen();
            isOpen = true;
        }
    }
}
