/*
 * A dial lock with three turning buttons and a hidden answer sequence: each press of dial 1, 2 or
 * 3 turns it 30 degrees and counts as entering that digit. Start splits Answerstr into
 * answerDigits, finds the dials and registers Click on the restart button. Click1 advances the
 * pressed dial and asks check whether the digit matches the next answer entry; a correct digit
 * that is not the last moves index on, and any other result calls init, which zeroes index and
 * every dial. The last correct digit opens the lock when GetCanOp allows and sets isOver, which
 * blocks further presses.
 */
using DG.Tweening;
using UnityEngine;

///密码是透明的，点击转，就好了
public class click_by_one_by_r_g1 : baseGuizi
{
    /// <summary>
    /// Comma-separated integers naming the buttons in the order they must be pressed.
    /// </summary>
    public string Answerstr;//答案所有数字
    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform rstartBtn;
    string nextNumb;
    int index = 0;
    /// <summary>
    /// Dial positions in 30-degree steps, reset to 0 by init and wrapped back to 0 after twelve
    /// presses.
    /// </summary>
    public int star1;
    public int star2;
    public int star3;
    string[] answerDigits;
    bool isOver;
    void Start()
    {
        if (Answerstr != "")
        {
            answerDigits = Answerstr.Split(',');
            index = 0;
        }
        btn1 = transform.Find("btn/1");
        btn2 = transform.Find("btn/2");
        btn3 = transform.Find("btn/3");
        rstartBtn = transform.Find("rstartBtn");
        // Only the restart button is registered here; Click1 is public and is not wired up in this
        // class.
        NewEventInterface.AddOnEvent(rstartBtn, Click);
    }
    /// <summary>
    /// Resets the puzzle, then tilts the restart button to 30 degrees and back; the return tween
    /// starts in OnKill, which DOTween runs once the first tween completes and is killed.
    /// </summary>
    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        init();
        tr.DOLocalRotate(new Vector3(0, 0, 30), 0.2f).OnKill(() =>
        {
            tr.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        });

    }
    /// <summary>
    /// Zeroes progress and all three dials, then animates each dial back to 0 degrees.
    /// </summary>
    void init()
    {
        index = 0;
        star1 = 0;
        star2 = 0;
        star3 = 0;
        btn1.transform.DOLocalRotate(new Vector3(0, 0, star1 * 30), 0.2f);
        btn2.transform.DOLocalRotate(new Vector3(0, 0, star2 * 30), 0.2f);
        btn3.transform.DOLocalRotate(new Vector3(0, 0, star3 * 30), 0.2f);
    }
    /// <summary>
    /// Unlike the other locks, this does not call base.OnEnable. The first enable comes before Start
    /// has found the buttons, so there is nothing to reset yet.
    /// </summary>
    new void OnEnable()
    {
        if (isOver || btn1 == null)
        {
            return;
        }
        init();
    }
    public void Click1(GameObject go)
    {
        if (isOver)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.name == "1")
        {

            star1++;
            // Wraps after twelve presses: step 11 is 330 degrees, and step 12 would be 360 and
            // becomes 0.
            if (star1 * 30 >= 360 || star1 * 30 <= -360)
            {
                star1 = 0;
            }
            go.transform.DOLocalRotate(new Vector3(0, 0, star1 * 30), 0.2f);

            // Any result other than a correct digit that is not the last resets everything,
            // including the dial just turned.
            if (check(go.name)) { return; } init(); return;
        }

        if (go.name == "2")
        {
            star2++;
            if (star2 * 30 >= 360 || star2 * 30 <= -360)
            {
                star2 = 0;
            }
            go.transform.DOLocalRotate(new Vector3(0, 0, star2 * 30), 0.2f);
            if (check(go.name)) { return; } init(); return;
        }

        if (go.name == "3")
        {
            star3++;
            if (star3 * 30 >= 360 || star3 * 30 <= -360)
            {
                star3 = 0;
            }
            go.transform.DOLocalRotate(new Vector3(0, 0, star3 * 30), 0.2f);
            if (check(go.name)) { return; } init(); return;
        }
        // These digits are checked against the sequence but turn no dial.
        if (go.name == "4") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "5") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "6") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "7") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "8") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "9") { if (check(go.name)) { return; } init(); return; }
        if (go.name == "0") { if (check(go.name)) { return; } init(); return; }

    }
    bool check(string numb)
    {
        // Example with answer 2,2,3: pressing dial 2 twice moves index to 2 and dial 3 then
        // completes the sequence; pressing dial 1 at any point calls init.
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
