/*
 * Implements a combination lock of up to nine dials, children named "1" to "9", each showing one
 * image child named by its current value. Clicking a dial advances its value cyclically from 1 to
 * MAXImage and shows the matching child. The first btnCount values are then compared with a1 to
 * a9, and on a full match with GetCanOp true the lock opens through onOpen and freezes. Start, and
 * each later enable before opening, reset the values to start1 to start9 and redraw them without
 * sound or checking.
 */
using UnityEngine;

public class Change_picture_op : baseGuizi {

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
    /// Number of dials compared against the answers; any value outside 1 to 9 matches no branch in
    /// changePassWord, so the lock never opens.
    /// </summary>
    public int btnCount;

    public int MAXImage;
    public int start1;
    public int start2;
    public int start3;
    public int start4;
    public int start5;
    public int start6;
    public int start7;
    public int start8;
    public int start9;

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
    /// Set once the lock opens; after that changePassWord returns at once, so dial displays stop
    /// changing and no further check runs.
    /// </summary>
    bool isOpen = false;

    bool isInit = false;
    /// <summary>
    /// Current value of each dial, seeded from the matching start field and advanced by Click1.
    /// </summary>
    int lock1 = 0;
    int lock2 = 0;
    int lock3 = 0;
    int lock4 = 0;
    int lock5 = 0;
    int lock6 = 0;
    int lock7 = 0;
    int lock8 = 0;
    int lock9 = 0;

    private void Start() {
        lock1 = start1;
        lock2 = start2;
        lock3 = start3;
        lock4 = start4;
        lock5 = start5;
        lock6 = start6;
        lock7 = start7;
        lock8 = start8;
        lock9 = start9;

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
    /// The base class's OnEnable runs first; isInit stops this reset on the first enable, which
    /// Unity delivers before Start has found the dials.
    /// </summary>
    private void OnEnable() {
        base.OnEnable();

        if (isInit && !isOpen) {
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

        // Called on every enable, including after the lock has opened.
        showPassBtn();
    }

    /// <summary>
    /// Dials absent from the hierarchy are skipped, so fewer than nine may exist; passing true
    /// shows the starting image without playing a sound or checking the answer.
    /// </summary>
    void init() {
        if (item_btn1) {
            NewEventInterface.AddOnEvent(item_btn1, Click1, "onClick");
            changePassWord(item_btn1.gameObject, lock1, true);
        }
        if (item_btn2) {
            NewEventInterface.AddOnEvent(item_btn2, Click1, "onClick");
            changePassWord(item_btn2.gameObject, lock2, true);
        }
        if (item_btn3) {
            NewEventInterface.AddOnEvent(item_btn3, Click1, "onClick");
            changePassWord(item_btn3.gameObject, lock3, true);
        }
        if (item_btn4) {
            NewEventInterface.AddOnEvent(item_btn4, Click1, "onClick");
            changePassWord(item_btn4.gameObject, lock4, true);
        }
        if (item_btn5) {
            NewEventInterface.AddOnEvent(item_btn5, Click1, "onClick");
            changePassWord(item_btn5.gameObject, lock5, true);
        }
        if (item_btn6) {
            NewEventInterface.AddOnEvent(item_btn6, Click1, "onClick");
            changePassWord(item_btn6.gameObject, lock6, true);
        }
        if (item_btn7) {
            NewEventInterface.AddOnEvent(item_btn7, Click1, "onClick");
            changePassWord(item_btn7.gameObject, lock7, true);
        }
        if (item_btn8) {
            NewEventInterface.AddOnEvent(item_btn8, Click1, "onClick");
            changePassWord(item_btn8.gameObject, lock8, true);
        }
        if (item_btn9) {
            NewEventInterface.AddOnEvent(item_btn9, Click1, "onClick");
            changePassWord(item_btn9.gameObject, lock9, true);
        }
    }

    /// <summary>
    /// Each dial wraps past MAXImage back to 1: with MAXImage 4, a value of 4 becomes 5 and is
    /// reset to 1, and a start value of 0 first advances to 1. Values still advance after opening,
    /// but changePassWord returns before showing them.
    /// </summary>
    public void Click1(Transform tr) {
        GameObject go = tr.gameObject;
        if (tr == item_btn1) {
            lock1++;
            if (lock1 == MAXImage + 1) {
                lock1 = 1;
            }
            changePassWord(go, lock1);
        }
        else if (tr == item_btn2) {
            lock2++;
            if (lock2 == MAXImage + 1) {
                lock2 = 1;
            }
            changePassWord(go, lock2);
        }
        else if (tr == item_btn3) {
            lock3++;
            if (lock3 == MAXImage + 1) {
                lock3 = 1;
            }
            changePassWord(go, lock3);
        }
        else if (tr == item_btn4) {
            lock4++;
            if (lock4 == MAXImage + 1) {
                lock4 = 1;
            }
            changePassWord(go, lock4);
        }
        else if (tr == item_btn5) {
            lock5++;
            if (lock5 == MAXImage + 1) {
                lock5 = 1;
            }
            changePassWord(go, lock5);
        }
        else if (tr == item_btn6) {
            lock6++;
            if (lock6 == MAXImage + 1) {
                lock6 = 1;
            }
            changePassWord(go, lock6);
        }
        else if (tr == item_btn7) {
            lock7++;
            if (lock7 == MAXImage + 1) {
                lock7 = 1;
            }
            changePassWord(go, lock7);
        }
        else if (tr == item_btn8) {
            lock8++;
            if (lock8 == MAXImage + 1) {
                lock8 = 1;
            }
            changePassWord(go, lock8);
        }
        else if (tr == item_btn9) {
            lock9++;
            if (lock9 == MAXImage + 1) {
                lock9 = 1;
            }
            changePassWord(go, lock9);
        }
    }

    /// <summary>
    /// Hides every child of the dial before showing the one named by numb, so only the current
    /// image is visible.
    /// </summary>
    void changePassWord(GameObject go, int numb, bool init = false) {
        if (isOpen) {
            return;
        }
        for (int i = 0; i < go.transform.childCount; i++) {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }

        // During initial drawing a missing child for numb is allowed; for example, a start value
        // of 0 with no child "0" leaves the dial blank.
        if (init) {
            if (go.transform.Find("" + numb)) {
                go.transform.Find("" + numb).gameObject.SetActive(true);
            }
            return;
        }
        // On a click the child named by numb must exist, so each dial needs children named 1 to
        // MAXImage.
        go.transform.Find("" + numb).gameObject.SetActive(true);
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        // Only the first btnCount dials count: with btnCount 3, a4 to a9 are ignored even if more
        // dials are present.
        if (btnCount == 1) {
            if (lock1 == a1) {
                success();
            }
        }
        else if (btnCount == 2) {
            if (lock1 == a1 && lock2 == a2) {
                success();
            }
        }
        else if (btnCount == 3) {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3) {
                success();
            }
        }
        else if (btnCount == 4) {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4) {
                success();
            }
        }
        else if (btnCount == 5) {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5) {
                success();
            }
        }
        else if (btnCount == 6) {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6) {
                success();
            }
        }
        else if (btnCount == 7) {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7) {
                success();
            }
        }
        else if (btnCount == 8) {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7 && lock8 == a8) {
                success();
            }
        }
        else if (btnCount == 9) {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7 && lock8 == a8 && lock9 == a9) {
                success();
            }
        }
    }

    /// <summary>
    /// When GetCanOp is false, isOpen stays unset and the lock stays closed, so any later click
    /// that lands on a full match tries again.
    /// </summary>
    void success() {
        if (GetCanOp()) {
            onOpen();
            isOpen = true;
        }
    }
}
