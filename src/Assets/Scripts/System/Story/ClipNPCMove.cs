/*
 * Moves the first child of ChaData.ChaRoot[5], if there is one, to pos and rot.
 */
using UnityEngine;

public class ClipNPCMove : StoryClip
{
	public Vector3 pos=Vector3.zero;
	public Quaternion rot=Quaternion.identity;
	public float speed=2.5f;
	public float Rspeed=300f;
	public override void ClipAct()
	{
		if(ChaData.ChaRoot[5].childCount>0)
		{
			StoryManager.ModelMove(ChaData.ChaRoot[5].GetChild(0),pos,rot,speed,Rspeed);}
	}
	
	/// <summary>
	/// Sets the height to 0.2 and keeps only the yaw of rot.
	/// </summary>
	public void SetPos()
	{
		pos = new Vector3(pos.x,0.2f,pos.z);
		rot = Quaternion.Euler(0,rot.eulerAngles.y,0);
	}
}
