using UnityEngine;

public class btnClick_c : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnMouseUp()
    {
        // Needs a collider on this object, since OnMouseUp only fires for colliders; the
        // grandparent must define Click1.
        transform.parent.parent.SendMessage("Click1", gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
