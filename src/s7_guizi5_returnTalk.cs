/*
 * When this object is disabled, re-enables btn_10 under the global scene7 object, if that object
 * is found.
 */
using UnityEngine;

public class s7_guizi5_returnTalk : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		
	}
    private void OnDisable()
    {
        GameObject s7 = gameSceneManager.instance.FindGlobalOBJ("scene7");
        if(s7)
        {
            s7.transform.Find("btn_10").gameObject.SetActive(true);
        }
    }
}
