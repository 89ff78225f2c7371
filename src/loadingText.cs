using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class loadingText : MonoBehaviour {
	Text label;
	// Use this for initialization
	void Start() {
		label = transform.GetComponent<Text>();
		over();
	}

	void over() {
		label.text="";
		// OnKill calls over again, restarting the five-dot tween every second.
		label.DOText(".....", 1, true, ScrambleMode.None, null).OnKill(over);
	}

	// Update is called once per frame
	void Update() {

	}
}
