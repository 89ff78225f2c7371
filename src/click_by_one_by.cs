/*
 * Checks digit buttons pressed in sequence against the comma-separated Answerstr and opens when
 * the last digit is matched.
 */
using UnityEngine;

public class click_by_one_by : baseGuizi {

    public string Answerstr;
    string nextNumb;
    /// <summary>
    /// Position in answerDigits of the next expected digit.
    /// </summary>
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

    private void OnEnable() {
        base.OnEnable();
        // Progress restarts from the first digit on each enable until the sequence has been
        // completed.
        if (isOver) {
            return;
        }
        init();
    }

    /// <summary>
    /// Only objects named "0" to "9" count, and any other name returns without touching progress. A
    /// correct non-final digit returns early and keeps its progress, while a wrong digit or the
    /// final digit falls through to init.
    /// </summary>
    public void Click1(GameObject go) {
        if (isOver) {
            return;
        }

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
        init();

    }

    bool check(string numb) {
        if (int.Parse(answerDigits[index]) == int.Parse(numb)) {
            // The final match returns false so that Click1 resets index; isOver then blocks
            // further clicks, but only if GetCanOp allowed opening. With "3,1,4", pressing 3, 1, 4
            // opens, while pressing 3, 2 sends the player back to 3.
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
