using UnityEngine;

public class jianceScript : MonoBehaviour {
    public int time;
    float curtime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
