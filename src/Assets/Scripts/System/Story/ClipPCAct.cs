/*
 * Plays one named animation on each of up to four player characters in ChaData.charaControls. A
 * slot is left alone when its name is empty or the array is too short. Nothing runs while the
 * story is skipping.
 */
using UnityEngine;

public class ClipPCAct : StoryClip
{
	public string PC1Act=string.Empty;
	public string PC2Act=string.Empty;
	public string PC3Act=string.Empty;
	public string PC4Act=string.Empty;
	
	public override void ClipAct()
	{
		if(StoryManager.isSkip)return;
		if(ChaData.charaControls.Length > 0 && PC1Act.Length>0)
		{
			// Ani_Idle is handled specially: the current animation is stopped and the character's
			// AnimationIdle handler is messaged, instead of cross-fading a clip with that name.
			if(PC1Act.Equals("Ani_Idle")){
				ChaData.charaControls[0].charaAnimation.Stop();
				ChaData.charaControls[0].SendMessage("AnimationIdle");
			}
			else{ChaData.charaControls[0].charaAnimation.CrossFade(PC1Act);}
		}
		if(ChaData.charaControls.Length > 1 && PC2Act.Length>0)
		{
			if(PC2Act.Equals("Ani_Idle")){
				ChaData.charaControls[1].charaAnimation.Stop();
				ChaData.charaControls[1].SendMessage("AnimationIdle");
			}
			else{ChaData.charaControls[1].charaAnimation.CrossFade(PC2Act);}
		}
		if(ChaData.charaControls.Length > 2 && PC3Act.Length>0)
		{
			if(PC3Act.Equals("Ani_Idle")){
				ChaData.charaControls[2].charaAnimation.Stop();
				ChaData.charaControls[2].SendMessage("AnimationIdle");
			}
			else{ChaData.charaControls[2].charaAnimation.CrossFade(PC3Act);}
		}
		if(ChaData.charaControls.Length > 3 && PC4Act.Length>0)
		{
			if(PC4Act.Equals("Ani_Idle")){
				ChaData.charaControls[3].charaAnimation.Stop();
				ChaData.charaControls[3].SendMessage("AnimationIdle");
			}
			else{ChaData.charaControls[3].charaAnimation.CrossFade(PC4Act);}
		}
	}
}
