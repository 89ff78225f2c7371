using UnityEngine;

public class randomShowTip : MonoBehaviour {
	public Transform[] items;
	// Use this for initialization
	void Start() {
		for(int i = 0; i < items.Length; i++) {
			items[i].gameObject.SetActive(false);
		}

		// The integer Random.Range excludes the maximum, so exactly one item shows; an empty array
		// shows none.
		int index = Random.Range(0, items.Length);
		if(index < items.Length && index >= 0) {
			items[index].gameObject.SetActive(true);
		}
	}
	// Update is called once per frame
	void Update() {

	}
}
