/*
 * Turns the object, also in the editor, to face along the camera's forward or back axis, choosing
 * the side from how the parent's right axis lies against the camera's view.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraFacingBillboard2Direction : MonoBehaviour
{
    public Camera m_Camera;

    void Start()
    {
        if (!m_Camera)
            m_Camera = Camera.main;
    }

    void Update()
    {
        if (m_Camera)
        {
            Vector3 dir = Vector3.back;

            if (transform.parent)
            {
                Vector3 camFoward = m_Camera.transform.TransformDirection(Vector3.forward);
                Vector3 parentRight = transform.parent.TransformDirection(Vector3.right);

                // Angle runs from 0 to 180 degrees; under 90, the object faces forward instead of
                // back.
                float dot = Vector3.Angle(parentRight, camFoward);
                if (dot < 90)
                    dir = Vector3.forward;
            }

            transform.LookAt(transform.position + m_Camera.transform.rotation * dir,
                m_Camera.transform.rotation * Vector3.up);
        }
    }
}
