using UnityEngine;

public class showADMoveImage : MonoBehaviour {
	float tick;
	// Use this for initialization
	void Start() {
		tick = 0;
	}

	// Update is called once per frame
	void Update() {
		tick += Time.deltaTime;
		// Runs check roughly once a second; time beyond the second is discarded.
		if(tick >= 1) {
			check();
			tick = 0;
		}
	}
	private void check() {
		int level = GameManager.cur_level;

		
		}
	
}
