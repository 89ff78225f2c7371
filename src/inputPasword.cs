/*
 * Checks up to six text fields against expected strings. Start finds children "1" to "6", keeps
 * the InputField on each one it finds and routes its end-of-edit event to EditEnd. Every finished
 * edit runs check, which compares the first btnCount fields with a1 onward. On a full match,
 * success calls onOpen if GetCanOp allows and then disables all fields. Nothing resets the entries
 * when the object is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class inputPasword : baseGuizi
{
    private Transform input1;
    private Transform input2;
    private Transform input3;
    private Transform input4;
    private Transform input5;
    private Transform input6;

    private InputField text1;
    private InputField text2;
    private InputField text3;
    private InputField text4;
    private InputField text5;
    private InputField text6;

    /// <summary>
    /// Number of leading fields to compare, from 1 to 6; other values match no branch and never
    /// succeed.
    /// </summary>
    public int btnCount;

    /// <summary>
    /// Compared with == against InputField.text, so case and spaces count: "Key" does not match
    /// "key" or "Key ".
    /// </summary>
    public string a1;
    public string a2;
    public string a3;
    public string a4;
    public string a5;
    public string a6;

    bool isOver;

    void Start()
    {
        input1 = this.transform.Find("1");
        input2 = this.transform.Find("2");
        input3 = this.transform.Find("3");
        input4 = this.transform.Find("4");
        input5 = this.transform.Find("5");
        input6 = this.transform.Find("6");

        if (input1)
        {
            // The InputField must sit on the child itself, since GetComponent looks only at that
            // GameObject and not at its descendants.
            text1 = this.transform.Find("1").GetComponent<InputField>();
            NewEventInterface.AddOnEvent(input1, EditEnd, "onEditEnd");
        }
        if (input2)
        {
            text2 = this.transform.Find("2").GetComponent<InputField>();
            NewEventInterface.AddOnEvent(input2, EditEnd, "onEditEnd");
        }
        if (input3)
        {
            text3 = this.transform.Find("3").GetComponent<InputField>();
            NewEventInterface.AddOnEvent(input3, EditEnd, "onEditEnd");
        }
        if (input4)
        {
            text4 = this.transform.Find("4").GetComponent<InputField>();
            NewEventInterface.AddOnEvent(input4, EditEnd, "onEditEnd");
        }
        if (input5)
        {
            text5 = this.transform.Find("5").GetComponent<InputField>();
            NewEventInterface.AddOnEvent(input5, EditEnd, "onEditEnd");
        }
        if (input6)
        {
            text6 = this.transform.Find("6").GetComponent<InputField>();
            NewEventInterface.AddOnEvent(input6, EditEnd, "onEditEnd");
        }
    }

    public void EditEnd(Transform tr)
    {
        // The transform argument is ignored: finishing any one field re-checks every compared
        // field.
        check();
    }

    /// <summary>
    /// Fields 1 to btnCount must exist, since their text is read without null checks; a mismatch
    /// leaves all entries untouched.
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
    }

    void success()
    {
        // When GetCanOp is false nothing changes, so the next finished edit checks again.
        if (GetCanOp())
        {
            onOpen();
            isOver = true;
            over();
        }
    }

    /// <summary>
    /// Turning off each InputField component stops further typing in it, freezing the accepted
    /// entries.
    /// </summary>
    void over()
    {
        if (input1)
        {
            input1.GetComponent<InputField>().enabled = false;
        }
        if (input2)
        {
            input2.GetComponent<InputField>().enabled = false;
        }
        if (input3)
        {
            input3.GetComponent<InputField>().enabled = false;
        }
        if (input4)
        {
            input4.GetComponent<InputField>().enabled = false;
        }
        if (input5)
        {
            input5.GetComponent<InputField>().enabled = false;
        }
        if (input6)
        {
            input6.GetComponent<InputField>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
