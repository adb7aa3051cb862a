/*
 * Stops another step when this step runs; stopStep must be assigned.
 */
using UnityEngine;
using System.Collections;

public class StepStopStep : Step
{
    public Step stopStep;

    public override void SolveCacheObject()
    {
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        stopStep.Stop();
    }
}
