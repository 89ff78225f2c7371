/*
 * On each enable, parses a comma-separated triple from checkinfo (default 1,13,13), asks
 * SQLManager for that result, and shows the first child only when it equals 1.
 */
using UnityEngine;

public class showIcon : MonoBehaviour {

    public string checkinfo;

	void OnEnable() {
        if( checkinfo == "")
        {
            //默认设置
            checkinfo = "1,13,13";
        }
        string [] strlist = checkinfo.Split(','); 
        int ret = SQLManager.GetInstance().GetOverGuiZi(int.Parse( strlist[0]), int.Parse(strlist[1]), int.Parse(strlist[2]));
        if (ret == 1)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
            transform.GetChild(0).gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update() {

	}
}
