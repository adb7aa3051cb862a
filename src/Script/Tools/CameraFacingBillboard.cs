using UnityEngine;

/**
 * This class faces the attached object transform to the Main Camera
 */
public class CameraFacingBillboard : MonoBehaviour
{
    static public Camera m_Camera;

    void OnDestroy()
    {
        m_Camera = null;
    }

    void Start()
    {
        if(!m_Camera)
        {
            m_Camera = Camera.main;
        }

        if(m_Camera)
        {
            transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.back,
                             m_Camera.transform.rotation * Vector3.up);
        }
    }
}
