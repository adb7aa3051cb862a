/*
 * Reparents one transform under another, or detaches it when no parent is set, then optionally
 * zeroes its local position and resets its rotation. SolveCacheObject swaps in linked steps'
 * cached objects, but SetParent does not call it.
 */
using UnityEngine;
using System.Collections;

public class StepTransformParent : Step
{
    public Step stepTo_child;
    public Step stepTo_parent;
    public Transform child;
    public Transform parent;
    public bool setPositionToLocalZero = true;
    public bool setRotationToLocalZero = true;
    public bool setRotationToDefaultRotation = false;
    private Quaternion defaultRotation;


    void Start()
    {
        if (parent == null && child != null)
            stepManager.skillManager.AddToDeparentList(child.gameObject);
        // Captured once at startup and reapplied relative to the new parent; stays identity if
        // child was missing then.
        if (setRotationToDefaultRotation && child != null)
            defaultRotation = child.transform.localRotation;
    }

    public override void SolveCacheObject()
    {
        if(stepTo_child && stepTo_child.cacheObject)
            child = stepTo_child.cacheObject.transform;
        if (stepTo_parent && stepTo_parent.cacheObject)
            parent = stepTo_parent.cacheObject.transform;
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        SetParent();
    }

    public void SetParent()
    {
        if (!child)
            return;
        child.parent = parent;

        if(setPositionToLocalZero && parent!=null)
            child.localPosition = Vector3.zero;

        if (setRotationToLocalZero && parent != null)
                child.rotation = parent.rotation;

        // Runs after the parent-rotation match, so it wins when both flags are set.
        if (setRotationToDefaultRotation && parent != null)
            child.localRotation = defaultRotation;
    }
}
