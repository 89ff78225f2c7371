/*
 * Destroys its own object when a timerManager timer of 3 fires, and prints ERR if that throws.
 */
using UnityEngine;

public class updatasj : MonoBehaviour
{
    void Start()
    {
        timerManager.GetInstance().addTimer(3, over);
    }
    void over(int id, System.Object obj)
    {
        try
        {
            Destroy(gameObject);
        }
        catch
        {
            print("ERR");
        }     
    }
}
