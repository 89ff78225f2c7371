using UnityEngine;

public class randomChange : MonoBehaviour {

    public Transform[] allRandom;
    public string randomName;
    // Use this for initialization
    void Start () {
        
		for (int i = 0; i < allRandom.Length; i++)
        {
            allRandom[i].gameObject.SetActive(false);
        }
        // Shows only the index stored under randomName, default 0. A stored value outside
        // allRandom throws.
        allRandom[PlayerPrefs.GetInt(randomName,0)].gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
