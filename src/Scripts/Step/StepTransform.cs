/*
 * Snaps one transform onto another's world position plus an offset and copies its world rotation,
 * after a zero-second yield when run as a step. SetParent first refreshes both transforms from
 * linked steps' cached objects, so those replace inspector-assigned ones.
 */
using UnityEngine;
using System.Collections;

public class StepTransform : Step
{
    public Step stepTo_child;
    public Step stepTo_target;
    public Transform child;
    public Transform target;
    public Vector3 positionOffset;

    public override void SolveCacheObject()
    {
        if (stepTo_child && stepTo_child.cacheObject)
            child = stepTo_child.cacheObject.transform;
        if (stepTo_target && stepTo_target.cacheObject)
            target = stepTo_target.cacheObject.transform;
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        SetParent();
    }

    public void SetParent()
    {
        SolveCacheObject();

        // Nothing moves if either side is still missing after resolving.
        if (!child || !target)
            return;
        child.position = target.position + positionOffset;
        child.rotation = target.rotation;
    }
}
