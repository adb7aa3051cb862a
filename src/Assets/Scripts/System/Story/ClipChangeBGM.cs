/*
 * Fades the current background music out over BGMFadeTime seconds, waits out the rest of
 * NextBGMStartTime, then restores full volume and switches to the new clip.
 */
using System.Collections;
using UnityEngine;

public class ClipChangeBGM : StoryClip
{
	public AudioClip ChangeTarget=null;
	public string BGMName=string.Empty;
	public float BGMFadeTime=1f;
	public float NextBGMStartTime=1.5f;
	
	public override void ClipAct()
	{
		if(SystemData.isBGMEnable)
		{
			base.StartCoroutine(FadeBGM());
		}
	}
	
	IEnumerator FadeBGM()
	{
		AudioClip temp;
		// ChangeTarget takes priority; otherwise BGMName is loaded from Resources, and if that
		// fails the music is left untouched.
		if(ChangeTarget!=null){temp=ChangeTarget;}
		else{temp=Resources.Load("GameSound/LevelBGM/" +BGMName, typeof(AudioClip)) as AudioClip;}
		
		if(temp!=null)
		{
			for(float vol=1;vol>0;)
			{
				vol-=Time.deltaTime/BGMFadeTime;
				PlayerStartPosition.SetBGMVolume(vol);
				yield return new WaitForEndOfFrame();
			}
			PlayerStartPosition.SetBGMVolume(0);
			// For example, a fade of 1 and a start of 1.5 adds a 0.5 s silent wait.
			if(NextBGMStartTime>BGMFadeTime)
			{
				yield return new WaitForSeconds(NextBGMStartTime-BGMFadeTime);
			}
			PlayerStartPosition.SetBGMVolume(1);
			PlayerStartPosition.SetBGM(temp);
		}
	}
}
