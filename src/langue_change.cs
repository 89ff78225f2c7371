/*
 * On Start, hides every child except one named "fh", then reactivates the child "cn", "jp" or "en"
 * that matches Application.systemLanguage. All Chinese variants map to "cn" and any language not
 * listed maps to "en".
 */
using UnityEngine;

public class langue_change : MonoBehaviour
{
    void Start()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).name != "fh")
            {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }

        }

        string str = "";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                str = "cn"; break;
            case SystemLanguage.Japanese:
                str = "jp"; break;
            default:
                str = "en";
                break;
        }
        // A child with each of these three names must exist, since Find returns null otherwise.
        this.transform.Find(str).gameObject.SetActive(true);
    }

    void Update()
    {

    }
}
