/*
 * Fills this object's Text with otherInfo.getInfo(id) at Start.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	public int id;

    void Start()
    {
        GetComponent<UnityEngine.UI.Text>().text = otherInfo.getInfo(id);
    }
	void Update () {
	
	}
}
