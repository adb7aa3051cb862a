/*
 * Step that only waits. StepManager adds its seconds to the start delay of every later step.
 */
using UnityEngine;
using System.Collections;

public class StepWaitForSeconds : Step
{
    public float seconds;

    public override void SolveCacheObject()
    {
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(seconds);
    }
}
