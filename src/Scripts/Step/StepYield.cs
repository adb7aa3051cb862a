/*
 * Keeps DoOther running, checking once at each frame's end, until value becomes false.
 */
using UnityEngine;
using System.Collections;

public class StepYield : Step
{
    public bool value = true;

    public override void SolveCacheObject()
    {
    }

    public override IEnumerator DoOther()
    {
        while(value)
            yield return new WaitForEndOfFrame();
    }
}
