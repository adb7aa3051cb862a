using UnityEngine;

/**
 * This class faces the attached object transform to the Main Camera and is executed in run-time and in edit-time
 */
[ExecuteInEditMode]
public class CameraFacingBillboardUpdate : MonoBehaviour
{
    public Camera m_Camera;

    void Start()
    {
        if(!m_Camera)
        {
            m_Camera = Camera.main;
        }
    }

    void Update()
    {
        if(m_Camera)
        {
            transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.back,
                             m_Camera.transform.rotation * Vector3.up);
        }
    }
}
