/*
 * Plays an assigned clip through this object's AudioSource while the global sound switch is on.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step play audio.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class StepPlayAudio : Step
{
	public AudioClip audioClip;
	
	public override void SolveCacheObject()
	{
		
	}
		
	public override IEnumerator DoOther() 
	{		
		yield return new WaitForSeconds(0);		
		if (audioClip)
		{
			if (SystemData.isSoundEnable)
			{
				// Assigning the clip replaces whatever the source held before.
				audio.clip = audioClip;
				audio.Play();
			}
		}
		else
		{
			Debug.Log("UnassignedReferenceException: The variable audioClip of '" + gameObject.name + "' has not been assigned.", gameObject);							
		}
	}
	
	/// <summary>
	/// Runs when the component is added or reset in the editor. It makes sure an AudioSource exists
	/// and does not play on awake.
	/// </summary>
	void Reset()
	{
		if (audio)
		{
			audio.playOnAwake = false;
		}
		else
		{
			gameObject.AddComponent(typeof(AudioSource));
			audio.playOnAwake = false;
		}
	}
}
