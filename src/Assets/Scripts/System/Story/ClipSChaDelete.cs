/*
 * Removes the SChaID story model, even while skipping.
 */
using UnityEngine;

public class ClipSChaDelete : StoryClip
{
	public int SChaID;
	
	public override void ClipAct()
	{
		StoryManager.ModelDelete(SChaID);
	}
}
