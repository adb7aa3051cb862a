/*
 * Drop board that moves itself forward or back by changing only its local Z, keeping the X and Y
 * captured in Awake.
 */
using UnityEngine;

public class FrontBackIconDropBoard : IconDropBoard
{
    public float floFrontPosZ;
    public float floBackPosZ;
    private Transform thisTransform;
    private Vector3 originPos;
    private Vector3 tempPos;

    /// <summary>
    /// Must run before PutToFront or PutToBack, because both rebuild the position from originPos.
    /// </summary>
    public void Awake()
    {
        thisTransform = transform;
        originPos = thisTransform.localPosition;
    }

    public void PutToFront()
    {
        tempPos = originPos;
        tempPos.z = floFrontPosZ;
        thisTransform.localPosition = tempPos;
    }

    public void PutToBack()
    {
        tempPos = originPos;
        tempPos.z = floBackPosZ;
        thisTransform.localPosition = tempPos;
    }
}
