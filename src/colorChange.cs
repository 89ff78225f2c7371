/*
 * On each enable, shows changeImage and spr if assigned, snaps their alpha to startValue and fades
 * it to EndValue over time, calling onOpen when each fade tween is killed, so once per assigned
 * target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class colorChange : baseGuizi {

    public Image changeImage;
    public SpriteRenderer spr;
    public float time;

    public float startValue;
    public float EndValue;

    void OnEnable() {
        base.OnEnable();
        if (changeImage!=null) {
            changeImage.transform.gameObject.SetActive(true);
            changeImage.DOFade(startValue, 0f);
            changeImage.DOFade(EndValue, time).OnKill(()=> {
                onOpen();
            });
        }
        if (spr != null) {
            spr.transform.gameObject.SetActive(true);
            spr.DOFade(startValue, 0f);
            spr.DOFade(EndValue, time).OnKill(() => {
                onOpen();
            });
        }
    }
    // Update is called once per frame
    void Update() {

    }
}
