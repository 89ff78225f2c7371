using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class loadingText : MonoBehaviour {
	Text tt;
	// Use this for initialization
	void Start() {
		tt = transform.GetComponent<Text>();
		over();
	}

	void over() {
		tt.text="";
		tt.DOText(".....", 1, true, ScrambleMode.None, null).OnKill(over);
	}

	// Update is called once per frame
	void Update() {

	}
}
