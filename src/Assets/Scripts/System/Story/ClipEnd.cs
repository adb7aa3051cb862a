/*
 * Ends the story on tar, then destroys that StoryManager component.
 */
using UnityEngine;

public class ClipEnd : StoryClip
{
	[HideInInspector]public StoryManager tar;
	
	public override void ClipAct()
	{
		tar.StoryEnd();
		Destroy(tar);
	}
}
