/*
 * Plays the sound named by SoundID from Resources at the origin, unless the story is skipping or
 * sound is off.
 */
using UnityEngine;

public class ClipSound: StoryClip
{
	public string SoundID="0000MV";
	
	public override void ClipAct()
	{
		if(!StoryManager.isSkip && SystemData.isSoundEnable)
		{
			AudioSource.PlayClipAtPoint((Resources.Load("GameSound/BadGuySound/"+SoundID,typeof(AudioClip)) as AudioClip),Vector3.zero);
		}
	}
}
