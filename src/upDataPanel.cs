/*
 * Shows an update prompt with the current and newest version from WX_ZFB_PayManager. Either button
 * plays a sound, shrinks the panel and destroys it, and the ok button also opens the update URL.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class upDataPanel : MonoBehaviour
{

    Transform close_btn1, updata_btn;
    Transform root;
    Text Tatilmessage, messageText;
    public Text tipText;
    void Awake()
    {

        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/no");
        updata_btn = transform.Find("root/ok");
        Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
        messageText = transform.Find("root/message").GetComponent<Text>();

        NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
        NewEventInterface.AddOnEvent(updata_btn, onClick, "onClick");
        messageText.text = "当前版本："+ WX_ZFB_PayManager.GetInstance().Version + "-->最新版本：" + WX_ZFB_PayManager.GetInstance().NewVersion;

    
    }
    /// <summary>
    /// Overwrites both the title and the version text that Awake set.
    /// </summary>
    public void showMessage(string tatil, string message)
    {
        Tatilmessage.text = tatil;
        messageText.text = message;
    }

    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // OnKill runs when the tween ends, so the panel is destroyed only after the shrink
        // finishes.
        root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
        if (tr == updata_btn)
        {
            print(WX_ZFB_PayManager.GetInstance().updataURL);
            // The URL is trimmed of surrounding whitespace before it is opened.
            Application.OpenURL(WX_ZFB_PayManager.GetInstance().updataURL.Trim());     
        }
    }
    void Update()
    {

    }
}
