/*
 * Resolves no objects and only yields a zero-second wait when run.
 */
using UnityEngine;
using System.Collections;

public class StepYieldIsPlayingSkill : Step
{
    public override void SolveCacheObject()
    {
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
    }
}
