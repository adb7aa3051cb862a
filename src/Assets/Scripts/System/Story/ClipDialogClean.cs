/*
 * Story clip that hides all dialog strings through GUIDialog.
 */
using UnityEngine;

public class ClipDialogClean : StoryClip
{
	public override void ClipAct()
	{
		GUIDialog.DisableAllString();
	}
}
