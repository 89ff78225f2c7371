/*
 * Checks a pressed digit sequence against Answerstr like a keypad, and makes each pressed button
 * bounce: it rises to local y 98 and drops back to -21 when that tween ends. Correct digits
 * advance index, a wrong one restarts from the first digit, and completing Answerstr calls onOpen
 * when GetCanOp allows.
 */
using UnityEngine;
using DG.Tweening;

public class click_by_one_by_move : baseGuizi {

    public string Answerstr;
    string nextNumb;
    int index;
    string[] answerDigits;
    bool isOver;
    void Start() {
        if (Answerstr != "") {
            answerDigits = Answerstr.Split(',');
            index = 0;
        }
    }

    void init() {
        index = 0;
    }
    /// <summary>
    /// Each enable restarts the sequence from its first digit unless it has already been completed.
    /// </summary>
    void OnEnable() {
        if (isOver) {
            return;
        }
        init();
    }

    public void Click1(GameObject go) {
        if (isOver) {
            return;
        }
        // The bounce plays on every click before any checking, including wrong digits and names
        // outside 0 to 9.
        go.transform.DOLocalMoveY(98, 0.2f).OnKill(() => {
            go.transform.DOLocalMoveY(-21, 0.2f);
        });
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.name == "1") {
            if (check(go.name)) {
                return;
            }
        }
        else if (go.name == "2") {
            if (check(go.name)) {
                return;
            }
        }

        else if (go.name == "3") {
            if (check(go.name)) {
                return;
            }
        }

        else if (go.name == "4") {
            if (check(go.name)) {
                return;
            }
        }

        else if (go.name == "5") {
            if (check(go.name)) {
                return;
            }
        }

        else if (go.name == "6") {
            if (check(go.name)) {
                return;
            }
        }

        else if (go.name == "7") {
            if (check(go.name)) {
                return;
            }
        }

        else if (go.name == "8") {
            if (check(go.name)) {
                return;
            }
        }

        else if (go.name == "9") {
            if (check(go.name)) {
                return;
            }
        }

        else if (go.name == "0") {
            if (check(go.name)) {
                return;
            }
        }
        else {
            return;
        }
        // Reached after a wrong digit or after the final one, since check returns false in both
        // cases.
        init();

    }

    bool check(string numb) {
        // Answer entries must parse as integers; Answerstr must be non-empty, or answerDigits stays null.
        if (int.Parse(answerDigits[index]) == int.Parse(numb)) {
            // Completing the last digit returns false, so Click1 resets index; with Answerstr
            // "2,7", pressing 2 then 7 opens, and isOver blocks input only if GetCanOp was true.
            if (index == answerDigits.Length - 1) {
                print(11);
                if (GetCanOp()) {
                    onOpen();
                    isOver = true;
                }
                return false;
            }
            index++;
            return true;
        }
        return false;
    }
}
