/*
 * On every enable, shows openItem only when PlayerPrefs holds a nonzero int under "valueKey" plus
 * theKey; a missing key hides it.
 */
using UnityEngine;

public class OpenHeidOBJ : baseGuizi
{
    public int theKey;

    public Transform openItem;

    protected new void OnEnable()
    {
        base.OnEnable();

        if (PlayerPrefs.GetInt("valueKey" + theKey, 0) == 0 )
        {
            openItem.gameObject.SetActive(false);
        }
        else
        {
            openItem.gameObject.SetActive(true);
        }
    }
}
