/*
 * Unless the story is skipping, passes each slot's effect ID and LoopTime to
 * StoryManager.ModelEffect for the matching player character, covering as many of the four slots
 * as charaControls holds.
 */
using UnityEngine;

public class ClipPCEffect : StoryClip
{
	public int PC1EffectID;
	public int PC2EffectID;
	public int PC3EffectID;
	public int PC4EffectID;
	public float LoopTime=10f;
	
	public override void ClipAct()
	{
		if(StoryManager.isSkip)return;
		
		// An ID of 0 is still sent; only the array length limits which slots run.
		if(ChaData.charaControls.Length > 0)
		{
			StoryManager.ModelEffect(ChaData.charaControls[0].trans,PC1EffectID,LoopTime);
		}
		if(ChaData.charaControls.Length > 1)
		{
			StoryManager.ModelEffect(ChaData.charaControls[1].trans,PC2EffectID,LoopTime);
		}
		if(ChaData.charaControls.Length > 2)
		{
			StoryManager.ModelEffect(ChaData.charaControls[2].trans,PC3EffectID,LoopTime);
		}
		if(ChaData.charaControls.Length > 3)
		{
			StoryManager.ModelEffect(ChaData.charaControls[3].trans,PC4EffectID,LoopTime);
		}
	}
}
