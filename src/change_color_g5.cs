/*
 * Toggles lit cells under dianLiangRoot by the clicked object's name and opens once the lit set
 * exactly matches either of two comma-separated answers.
 */
using UnityEngine;
public class change_color_g5 : baseGuizi {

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
    public string Answerstr;
    public string Answerstr1;
    string[] answerCells;
    string[] answerCells1;
    bool isPass;
    void Start() {
        LightRoot = transform.Find("dianLiangRoot");
        if (Answerstr != "") {
            answerCells = Answerstr.Split(',');

        }

        if (Answerstr1 != "") {
            answerCells1 = Answerstr1.Split(',');
        }
    }

    /// <summary>
    /// Takes a GameObject, the form that btnClick and btnClick_c send with their Click1 message;
    /// input is ignored once isPass is set.
    /// </summary>
    public void Click1(GameObject tr) {
        if (isPass) {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        changeState(tr.name);
        check();
    }

    void changeState(string str) {
        Transform cell = LightRoot.Find(str);
        cell.gameObject.SetActive(!cell.gameObject.activeSelf);
    }

    /// <summary>
    /// Both loops are needed for an exact match: no lit cell may lie outside the answer, and no
    /// answer cell may be unlit. With Answerstr "1,5,9", lighting 1, 5, 9 and 3 fails the first
    /// loop.
    /// </summary>
    bool isOK() {
        for (int i = 0; i < LightRoot.childCount; i++) {
            if (LightRoot.GetChild(i).gameObject.activeSelf && System.Array.IndexOf(answerCells, LightRoot.GetChild(i).name) == -1) {
                return false;
            }
        }

        for (int i = 0; i < answerCells.Length; i++) {
            if (!LightRoot.Find(answerCells[i]).gameObject.activeSelf) {
                return false;
            }
        }

        return true;
    }

    bool isOK1() {
        // An empty Answerstr1 disables the alternative answer.
        if (Answerstr1 == "") {
            return false;
        }

        for (int i = 0; i < LightRoot.childCount; i++) {
            if (LightRoot.GetChild(i).gameObject.activeSelf && System.Array.IndexOf(answerCells1, LightRoot.GetChild(i).name) == -1) {
                return false;
            }
        }

        for (int i = 0; i < answerCells1.Length; i++) {
            if (!LightRoot.Find(answerCells1[i]).gameObject.activeSelf) {
                return false;
            }
        }

        return true;
    }
    void check() {

        if (isOK() || isOK1()) {
            // isPass is set only when GetCanOp allows opening, so a matching pattern rejected here
            // is checked again on the next click.
            if (GetCanOp()) {
                print("11111");
                onOpen();
                isPass = true;
            }
        }
    }
}
