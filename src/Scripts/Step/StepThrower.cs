/*
 * Sends a named message, with one object as its argument, to a receiver object and optionally to
 * every descendant of that receiver.
 */
using UnityEngine;
using System.Collections;

public class StepThrower : Step
{
    public Step stepTo_throwedObject;
    public Step stepTo_catchedObject;
    public string methodName;
    public GameObject throwedObject;
    public GameObject catchedObject;
    public bool throwToAllItsChildren = false;

    public override void SolveCacheObject()
    {
        // A linked step overwrites the field even when its cacheObject is null.
        if(stepTo_throwedObject)
            throwedObject = stepTo_throwedObject.cacheObject;
        if (stepTo_catchedObject)
            catchedObject = stepTo_catchedObject.cacheObject;
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        Throw();
    }

    public void Throw()
    {
        if (!string.IsNullOrEmpty(methodName) && throwedObject != null && catchedObject != null)
        {
            // With DontRequireReceiver, objects that lack a matching method are skipped silently.
            catchedObject.SendMessage(methodName, throwedObject, SendMessageOptions.DontRequireReceiver);
            if (throwToAllItsChildren)
            {
                // GetComponentsInChildren includes the receiver itself and only active children.
                // The check below keeps the root from getting the message twice.
                Transform[] children = catchedObject.GetComponentsInChildren<Transform>();
                foreach (Transform child in children)
                {
                    if (child != catchedObject.transform)
                        child.SendMessage(methodName, throwedObject, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            Debug.Log("StepThrower : methodName is empty or throedObject/catchedObject is null.", gameObject);
        }
    }
}
