/*
 * Stops an assigned AudioSource when the step runs. When no source is assigned it only logs a
 * message naming this object.
 */
using UnityEngine;
using System.Collections;

public class StepStopAudio : Step
{
    public AudioSource sourceWannaStop;

    public override void SolveCacheObject()
    {
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        if (sourceWannaStop)
        {
            sourceWannaStop.Stop();
        }
        else
        {
            Debug.Log("UnassignedReferenceException: The variable sourceWannaStop of '" + gameObject.name + "' has not been assigned.", gameObject);
        }
    }
}
