/*
 * Builds a pop-up panel with three item buttons and a close button. Awake looks up the children,
 * grows the root in with a tween, sends each button's click to onClick through EventInterface, and
 * fills the labels. Only the close button has a branch in onClick, so clicks on the three item
 * buttons change nothing here.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class shopPanel : MonoBehaviour
{

    Transform btn1, btn2, btn3, close_btn1;
    Transform root;
    Text priceText1, priceText2, priceText3,detil1,detil2,detil3;
    string appl;

    bool isClick = false;

    void Awake()
    {

        btn1 = transform.Find("root/gold_btn");
        btn2 = transform.Find("root/meigui1");
        btn3 = transform.Find("root/meigui999");

        root= transform.Find("root");
        // Tweens the root scale up to 1 over 0.4 seconds with an overshooting ease as the panel
        // opens.
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");

        priceText1 = btn1.Find("Text").GetComponent<Text>();
        priceText2 = btn2.Find("Text").GetComponent<Text>();
        priceText3 = btn3.Find("Text").GetComponent<Text>();

        detil1= transform.Find("root/detil1").GetComponent<Text>();
        detil2 = transform.Find("root/detil2").GetComponent<Text>();
        detil3= transform.Find("root/detil3").GetComponent<Text>();

        // The handler is named by a string rather than passed as a delegate, so the compiler
        // cannot check it against the onClick method below.
        EventInterface.AddOnEvent(btn1.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(btn2.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(btn3.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");

        // All three prices stay empty strings, so the price labels show nothing.
        string price1 = "";
        string price2 = "";
        string price3 = "";
        priceText1.text = price2;
        priceText2.text = price1;
        priceText3.text = price3;
        
        // The detail labels take their text from otherInfo entries 2, 3 and 4.
        detil1.text = otherInfo.getInfo(2);
        detil2.text = otherInfo.getInfo(3);
        detil3.text = otherInfo.getInfo(4);

    }
    /// <summary>
    /// The close button shrinks the panel and destroys it when the tween ends.
    /// </summary>
    public void onClick(GameObject go)
    {
        if (go.transform == close_btn1)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(() =>
            {
                Destroy(gameObject);
            });
        }
    }
    void Update()
    {
    }
}
