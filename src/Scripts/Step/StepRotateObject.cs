/*
 * Sets a target's rotation to fixed Euler angles in world or local space, and logs a message when
 * no target is found.
 */
using UnityEngine;
using System.Collections;

public class StepRotateObject : Step
{
    public Step stepTo_rotateObject;
    public Transform rotateObject;
    public Vector3 euler;
    public bool localSpace = false;

    public override void SolveCacheObject()
    {
        if (stepTo_rotateObject && stepTo_rotateObject.cacheObject)
            rotateObject = stepTo_rotateObject.cacheObject.transform;
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        // Resolving again just before rotating picks up whatever the linked step has cached at
        // this moment.
        SolveCacheObject();
        if(rotateObject)
        {
            if (!localSpace)
                rotateObject.rotation = Quaternion.Euler(euler);
            else
                rotateObject.localRotation = Quaternion.Euler(euler);
        }
        else
        {
            Debug.Log("rotateObject is null", gameObject);
        }
    }
}
