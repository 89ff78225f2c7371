/*
 * On each enable, shows child "2" instead of "1" when the saved state says useItemName has been
 * placed, and "1" otherwise; an empty useItemName leaves both children as they are.
 */
using UnityEngine;
//装了那个itme，就换显示
public class g1_initpage4 : baseGuizi
{
    public string useItemName;
    void OnEnable()
    {
        if (useItemName == "")
        {
            return;
        }
        if (SQLManager.GetInstance().GetPutItemState(useItemName, LevelInGame, sceneInGame))
        {
            transform.Find("1").gameObject.SetActive(false);
            transform.Find("2").gameObject.SetActive(true);
            return;
        }

        transform.Find("1").gameObject.SetActive(true);
        transform.Find("2").gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
