/*
 * Stops or plays a clip on an Animation component, which may come from another step's cached
 * object. DoOther does not call SolveCacheObject, so animationObj must already be set or resolved.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step play animation.
/// </summary>
public class StepPlayAnimation : Step
{
	public enum BlendMethod
	{
		Stop = 0,
		Play = 1,
		CrossFade = 2
	}
		
	public Step stepTo_animationObj;
	public Animation animationObj;
	public AnimationClip animationClip;
	public string animationClipName;	
	public StepPlayAnimation.BlendMethod blendMethod = StepPlayAnimation.BlendMethod.Play;
	public float crossfadeTime = 0.3f;
	
	public override void SolveCacheObject()
	{
		if (stepTo_animationObj && stepTo_animationObj.cacheObject)
		{
			animationObj = stepTo_animationObj.cacheObject.animation;
		}
	}
	
	public override IEnumerator DoOther() 
	{			
		yield return new WaitForSeconds(0f);
		
		if (animationObj)
		{
			Animate();
		}
		else
		{
			Debug.Log("The variable animationObj of 'StepPlayAnimation' has not been assigned.", gameObject);							
		}
	}
	
	public void Animate()
	{
		switch (blendMethod)
		{
			case BlendMethod.Stop:				
				// Stop halts every animation on the component, not only the chosen clip.
				animationObj.Stop();
				break;
			case BlendMethod.Play:			
				AnimPlay();
				break;
			case BlendMethod.CrossFade:
				AnimPlay();
				break;
		}
	}
	
	void AnimPlay()
	{
		// Clip choice goes by precedence: the assigned clip, then animationClipName, then the
		// component's default clip. With none of these, nothing plays.
		if (animationClip)
		{
			animationObj.Play(animationClip.name);
		}
		else if (animationClipName != string.Empty)
		{
			animationObj.Play(animationClipName);
		}
		else if (animationObj.clip != null)
		{
			animationObj.Play(animationObj.clip.name);
		}
	}
}
