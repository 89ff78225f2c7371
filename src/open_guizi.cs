/*
 * Turns a tap on child "click" into onOpen, with Start registering Click under "ButtononClick" or
 * "onClick" depending on isBtnClick. When GetCanOp allows, a tap plays the button sound, calls
 * onOpen and, if heidByClickBtn is set, hides the click child. Otherwise it shows
 * noNothingToPutOBJ when one is assigned.
 */
using UnityEngine;

public class open_guizi : baseGuizi
{
    private Transform clickBtn;

    public bool heidByClickBtn;

    public bool isBtnClick;

    public GameObject noNothingToPutOBJ;

    // Use this for initialization
    void Start()
    {
        clickBtn = transform.Find("click");
        if (isBtnClick)
        {
            NewEventInterface.AddOnEvent(clickBtn, Click, "ButtononClick");
        }
        else
        {
            NewEventInterface.AddOnEvent(clickBtn, Click, "onClick");
        }
    }

    public void Click(Transform tr)
    {
        // Any other transform passed in is ignored.
        if (tr == clickBtn)
        {
            openGuizi();
        }
    }

    void openGuizi()
    {
        if (GetCanOp())
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            onOpen();
            if (heidByClickBtn)
            {
                clickBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            if (noNothingToPutOBJ != null)
            {
                noNothingToPutOBJ.gameObject.SetActive(true);
            }
        }
    }
}
