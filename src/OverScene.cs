/*
 * Each time it is enabled, calls onOpen at once if GetCanOp returns true.
 */
using UnityEngine;

public class OverScene : baseGuizi
{
    protected new void OnEnable()
    {
        base.OnEnable();

        if (GetCanOp())
        {
            onOpen();
        }
    }
}
