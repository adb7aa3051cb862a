/*
 * Unless skipping, plays AnimationName on the story model registered under SChaID.
 */
using UnityEngine;

public class ClipSChaAct : StoryClip
{
	public int SChaID;
	public string AnimationName=string.Empty;
	
	public override void ClipAct()
	{
		if(StoryManager.isSkip)return;
		StoryManager.ModelAct(SChaID,AnimationName);
	}
}
