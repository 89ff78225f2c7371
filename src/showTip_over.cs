/*
 * On enable, shows 1000 plus the saved deadTimer count (a count of 5 shows 1005) and reveals the
 * home button after four seconds. Clicking that button sets level 122 and loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class showTip_over : MonoBehaviour {

    Transform gotohome;//回家
    private void OnEnable()
    {
        gotohome = transform.Find("gotohome");

        NewEventInterface.AddOnEvent(gotohome, click, "onClick");

        int countTime = PlayerPrefs.GetInt("deadTimer",0);
        transform.Find("Text").GetComponent<Text>().text = (1000+countTime).ToString() ;
        timerManager.GetInstance().addTimer(4, delegate (int id,object obj)
        {
            gotohome.gameObject.SetActive(true);
        });
        
    }

    void click(Transform tr)
    {
        GameManager.cur_level = 122;
        Application.LoadLevelAsync("loading");
    }
}
