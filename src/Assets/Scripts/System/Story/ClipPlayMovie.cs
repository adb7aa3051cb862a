/*
 * Unless skipping, plays FinalBossVideo.mp4 full screen; any input cancels it.
 */
using UnityEngine;

public class ClipPlayMovie : StoryClip
{
	public override void ClipAct()
	{
		if(StoryManager.isSkip)return;
		Handheld.PlayFullScreenMovie ("FinalBossVideo.mp4",Color.black,FullScreenMovieControlMode.CancelOnInput);
	}
}
