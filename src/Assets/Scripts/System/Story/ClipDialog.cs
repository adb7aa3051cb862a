/*
 * Unless the story is skipping, shows one dialog line described by four integer fields.
 */
using UnityEngine;

public class ClipDialog : StoryClip
{
	public int DialogName;
	public int DialogString;
	public int DialogIcon;
	public int DialogPlace;
	
	public override void ClipAct()
	{
		if(StoryManager.isSkip)return;
		GUIDialog.ShowString(DialogName,DialogString,DialogPlace,DialogIcon);
	}
}
