/*
 * Supplies the default camera distance and angle from the object tagged RootArea, caching its
 * component in one static field that both getters share.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraDefault : MonoBehaviour
{
	public static CameraDefault data = null;

	public float Distance = 5;
	public Vector3 Angle = new Vector3(45, 45);

    public static float GetDistance()
    {
        // Unity's null check also reruns the lookup once the cached component is destroyed.
        if (data == null)
        {
            GameObject gb = GameObject.FindGameObjectWithTag("RootArea");
            data = gb.GetComponent<CameraDefault>() as CameraDefault;
        }
        return data.Distance;
    }
    public static Vector3 GetAngle()
    {
        if (data == null)
        {
            GameObject gb = GameObject.FindGameObjectWithTag("RootArea");
            data = gb.GetComponent<CameraDefault>() as CameraDefault;
        }
        return data.Angle;
    }
}
