/*
 * Shows two volume sliders and a close button. Awake sets the sliders from audioManager, with true
 * selecting the main volume and false the effect volume, and sends their changes to onSliderChang.
 * Each change writes the slider's value back with the same flag. Close plays a sound, shrinks the
 * panel and destroys it once the tween ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class voicePanel : MonoBehaviour
{
    Transform close_btn1, root, slider_mainVoice, effect_voice;
    void Awake()
    {

        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        slider_mainVoice = transform.Find("root/mainVoice");
        effect_voice = transform.Find("root/effectVoice");
        slider_mainVoice.gameObject.GetComponent<Slider>().value = audioManager.GetInstance().GetVolume(true);
        effect_voice.gameObject.GetComponent<Slider>().value = audioManager.GetInstance().GetVolume(false);

        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(slider_mainVoice.gameObject, gameObject, "onSliderChang", "onSliderChang");
        EventInterface.AddOnEvent(effect_voice.gameObject, gameObject, "onSliderChang", "onSliderChang");
    }
    public void onClick(GameObject go)
    {
        Transform tr = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == close_btn1)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(() =>
            {
                Destroy(gameObject);
            });
            return;
        }
    }
    /// <summary>
    /// The GameObject shows which slider changed, and its current value is then read from that
    /// Slider component.
    /// </summary>
    public void onSliderChang(GameObject go)
    {

        Transform tr = go.transform;
        if (tr == slider_mainVoice)
        {
            float v = slider_mainVoice.gameObject.GetComponent<Slider>().value;
            audioManager.GetInstance().SetVolume(v, true);
            return;
        }
        if (tr == effect_voice)
        {
            float v = effect_voice.gameObject.GetComponent<Slider>().value;
            audioManager.GetInstance().SetVolume(v, false);
            return;
        }
    }
    void Update()
    {
    }
}
