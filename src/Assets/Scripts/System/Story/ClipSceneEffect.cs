/*
 * Unless skipping, shows effect EffectID at EffectPos with LoopTime; SetPos only sets the height
 * to 0.2.
 */
using UnityEngine;

public class ClipSceneEffect : StoryClip
{
	public int EffectID;
	public Vector3 EffectPos;
	public float LoopTime=10f;
	
	public override void ClipAct()
	{
		if(StoryManager.isSkip)return;
		StoryManager.ModelEffect(EffectPos,EffectID,LoopTime);
	}
	
	public void SetPos()
	{
		EffectPos = new Vector3(EffectPos.x,0.2f,EffectPos.z);
	}
}
