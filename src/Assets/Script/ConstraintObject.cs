/*
 * Copies the target's position each frame; once target is gone, the component disables itself.
 */
using UnityEngine;

public class ConstraintObject : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target)
        {
            transform.position = target.position;
        }
        else
        {
            enabled = false;
        }
    }
}
