/*
 * Unless skipping, shows effect EffectID on the SChaID story model with LoopTime.
 */
using UnityEngine;

public class ClipSChaEffect : StoryClip
{
	public int SChaID;
	public int EffectID;
	public float LoopTime=10f;
	
	public override void ClipAct()
	{
		if(StoryManager.isSkip)return;
		StoryManager.ModelEffect(SChaID,EffectID,LoopTime);
	}
}
