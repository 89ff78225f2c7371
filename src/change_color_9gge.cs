/*
 * Runs a 3x3 toggle puzzle in which each numbered button flips its own cell and its up, down, left
 * and right neighbours between a lit copy under dianLiangRoot and an unlit copy under the other
 * root. The puzzle is solved when every lit cell is on except "5", which must be off; onOpen then
 * runs once, and isPass blocks further input. OnEnable resets the cells and plays a pop-in
 * animation, and clicking the panel itself shrinks and hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class change_color_9gge : baseGuizi {
    Transform LightRoot;
    Transform extinctRoot;
    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform btn4;
    Transform btn5;
    Transform btn6;
    Transform btn7;
    Transform btn8;
    Transform btn9;
    Transform Mask;

    bool isPass;
    bool isInit;
    private void Start() {
        LightRoot = transform.Find("dianLiangRoot");
        extinctRoot = transform.Find("ximieRoot ");
        btn1 = transform.Find("btnRoot/1");
        btn2 = transform.Find("btnRoot/2");
        btn3 = transform.Find("btnRoot/3");
        btn4 = transform.Find("btnRoot/4");
        btn5 = transform.Find("btnRoot/5");
        btn6 = transform.Find("btnRoot/6");
        btn7 = transform.Find("btnRoot/7");
        btn8 = transform.Find("btnRoot/8");
        btn9 = transform.Find("btnRoot/9");
        NewEventInterface.AddOnEvent(btn1, Click, "onClick");
        NewEventInterface.AddOnEvent(btn2, Click, "onClick");
        NewEventInterface.AddOnEvent(btn3, Click, "onClick");
        NewEventInterface.AddOnEvent(btn4, Click, "onClick");
        NewEventInterface.AddOnEvent(btn5, Click, "onClick");
        NewEventInterface.AddOnEvent(btn6, Click, "onClick");
        NewEventInterface.AddOnEvent(btn7, Click, "onClick");
        NewEventInterface.AddOnEvent(btn8, Click, "onClick");
        NewEventInterface.AddOnEvent(btn9, Click, "onClick");

        Mask = transform;
        NewEventInterface.AddOnEvent(Mask, Click1, "onClick");
        isInit = true;
    }

    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so isInit skips the reset until the
    /// roots have been looked up; later enables set every lit cell off and every unlit cell on.
    /// </summary>
    private void OnEnable() {
        if (isInit) {
            for (int i = 0; i < LightRoot.childCount; i++) {
                LightRoot.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < extinctRoot.childCount; i++) {
                extinctRoot.GetChild(i).gameObject.SetActive(true);
            }
        }

        // Snapping to scale 0 and alpha 0 first makes each enable start from hidden; the panel
        // then grows to full size with an overshoot while its Image fades to 0.7.
        transform.DOScale(0, 0f);
        transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
        transform.GetComponent<Image>().DOFade(0, 0f);
        transform.GetComponent<Image>().DOFade(0.7f, 0.5f);
    }

    public void Click1(Transform tr) {

        // The object is deactivated only when the shrink tween is killed, so it stays visible
        // through the 0.4 second animation.
        transform.DOScale(0, 0.4f).SetEase(Ease.InBack).OnKill(() => {
            gameObject.SetActive(false);
        });
        transform.GetComponent<Image>().DOFade(0, 0.35f);
    }

    void Click(Transform tr) {
        if (isPass) {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        changeState(tr.name);
        // Button names must parse as integers from 1 to 9, because the same name finds cells in
        // changeState and drives the neighbour arithmetic.
        changeOther(int.Parse(tr.name));
        check();
    }

    void changeState(string str) {
        Transform lightCell = LightRoot.Find(str);
        Transform extinctCell = extinctRoot.Find(str);
        lightCell.gameObject.SetActive(!lightCell.gameObject.activeSelf);
        extinctCell.gameObject.SetActive(!extinctCell.gameObject.activeSelf);
    }

    void check() {
        for (int i = 0; i < LightRoot.childCount; i++) {
            if (!LightRoot.GetChild(i).gameObject.activeSelf && LightRoot.GetChild(i).name != "5") {
                return;
            }
        }
        if (!LightRoot.Find("5").gameObject.activeSelf) {
            onOpen();
            isPass = true;
        }
    }

    void changeOther(int index) {
        // Cells are numbered row by row, so minus 3 is the cell above and plus 3 the cell below;
        // the range check drops moves that fall off the grid.
        int neighbour = index - 3;
        if (neighbour > 0 && neighbour < 10) {
            changeState((neighbour) + "");
        }
        neighbour = index - 1;
        // The left-column cells 1, 4 and 7 have no left neighbour, and the three ranges together
        // accept 1 to 9. For example, clicking 4 toggles 4, 1, 5 and 7.
        switch (index) {
            case 1:
                break;
            case 4:
                break;
            case 7:
                break;
            default:
                if ((neighbour >= 1 && neighbour <= 3) || (neighbour >= 4 && neighbour <= 6) || (neighbour >= 7 && neighbour <= 9)) {
                    changeState((neighbour) + "");
                }
                break;
        }
        neighbour = index + 1;
        switch (index) {
            case 3:
                break;
            case 6:
                break;
            case 9:
                break;
            default:
                if ((neighbour >= 1 && neighbour <= 3) || (neighbour >= 4 && neighbour <= 6) || (neighbour >= 7 && neighbour <= 9)) {
                    changeState((neighbour) + "");
                }
                break;
        }
        neighbour = index + 3;
        if (neighbour > 0 && neighbour < 10) {
            changeState((neighbour) + "");
        }
    }

}
