/*
 * Sends up to four player characters to their own target position and rotation through
 * StoryManager.ModelMove, all using one speed and one rotation speed. Unlike the animation and
 * effect clips, it also runs while the story is skipping.
 */
using UnityEngine;

public class ClipPCMove : StoryClip
{
	public Vector3 PC1Pos;
	public Vector3 PC2Pos;
	public Vector3 PC3Pos;
	public Vector3 PC4Pos;
	public Quaternion PC1Rot = Quaternion.identity;
	public Quaternion PC2Rot = Quaternion.identity;
	public Quaternion PC3Rot = Quaternion.identity;
	public Quaternion PC4Rot = Quaternion.identity;
	
	public float speed=2.5f;
	public float Rspeed=300f;
	
	public override void ClipAct()
	{
		if(ChaData.charaControls.Length > 0)
		{
			StoryManager.ModelMove(ChaData.charaControls[0].trans,PC1Pos,PC1Rot,speed,Rspeed);
		}
		if(ChaData.charaControls.Length > 1)
		{
			StoryManager.ModelMove(ChaData.charaControls[1].trans,PC2Pos,PC2Rot,speed,Rspeed);
		}
		if(ChaData.charaControls.Length > 2)
		{
			StoryManager.ModelMove(ChaData.charaControls[2].trans,PC3Pos,PC3Rot,speed,Rspeed);
		}
		if(ChaData.charaControls.Length > 3)
		{
			StoryManager.ModelMove(ChaData.charaControls[3].trans,PC4Pos,PC4Rot,speed,Rspeed);
		}
	}
	
	/// <summary>
	/// Puts each target at height 0.2 and removes pitch and roll, so a tilted rotation with yaw 90
	/// becomes a pure 90-degree yaw.
	/// </summary>
	public void SetPos()
	{
		PC1Pos = new Vector3(PC1Pos.x,0.2f,PC1Pos.z);
		PC2Pos = new Vector3(PC2Pos.x,0.2f,PC2Pos.z);
		PC3Pos = new Vector3(PC3Pos.x,0.2f,PC3Pos.z);
		PC4Pos = new Vector3(PC4Pos.x,0.2f,PC4Pos.z);
		
		PC1Rot = Quaternion.Euler(0,PC1Rot.eulerAngles.y,0);
		PC2Rot = Quaternion.Euler(0,PC2Rot.eulerAngles.y,0);
		PC3Rot = Quaternion.Euler(0,PC3Rot.eulerAngles.y,0);
		PC4Rot = Quaternion.Euler(0,PC4Rot.eulerAngles.y,0);
	}
}
