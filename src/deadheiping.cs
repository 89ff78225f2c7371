using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
/// <summary>
/// A black overlay fades in over 2 seconds, fades out over 2 seconds, then destroys its own object,
/// so it plays only once.
/// </summary>
public class deadheiping : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.GetChild(0).GetComponent<Image>().DOFade(1, 2).OnKill(() =>
        {
            transform.GetChild(0).GetComponent<Image>().DOFade(0, 2).OnKill(() =>
            {
                Destroy(gameObject);
            });
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
