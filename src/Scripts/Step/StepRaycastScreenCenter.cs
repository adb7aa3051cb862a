/*
 * Detaches a child, orients it, and places it where a ray through the center of the camera view
 * hits the chosen layers.
 */
using System.Collections;
using UnityEngine;
using System.Collections;

public class StepRaycastScreenCenter : Step
{
    public Step stepTo_child;
    public Camera cam;
    public bool twoDirectionOnly = false;
    public Transform child;
    public LayerMask layerMask;

    public override void SolveCacheObject()
    {
        if (stepTo_child && stepTo_child.cacheObject)
            child = stepTo_child.cacheObject.transform;
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        SetParent();
    }

    public void SetParent()
    {
        if (!cam)
        {
            cam = Camera.main; // You can also assign the camera in inspector,
            if (!cam)
                return;
        }
        if (!child)
            return;

        // Clearing the parent keeps the child's world position, so after a raycast miss the child
        // stays where it was.
        child.parent = null;
        if (twoDirectionOnly)
        {
            // The point one unit ahead of this object, projected to the viewport, tells whether
            // the object faces screen right or left. The child then faces the camera's right or
            // left to match.
            Vector3 forward = cam.WorldToViewportPoint(transform.position + transform.forward);
            Vector3 self = cam.WorldToViewportPoint(transform.position);
            if (forward.x > self.x)
                child.rotation = Quaternion.FromToRotation(Vector3.forward, cam.transform.right);
            else
                child.rotation = Quaternion.FromToRotation(Vector3.forward, -cam.transform.right);
        }
        else
        {
            child.rotation = transform.rotation;
        }
        Ray ray = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
            child.position = hit.point;
        }
    }
}
