/*
 * Forwards a click to the grandparent as a Click1 message carrying this GameObject.
 */
using UnityEngine;

public class btnClick : MonoBehaviour {
    void Start() {
        NewEventInterface.AddOnEvent(transform, click, "onClick");
    }

    void click(Transform tr) {
        transform.parent.parent.SendMessage("Click1", gameObject);
    }

    void Update() {

    }
}
