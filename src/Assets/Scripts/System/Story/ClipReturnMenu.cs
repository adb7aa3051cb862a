/*
 * Resets the time scale to normal, then loads the menu.
 */
using UnityEngine;

public class ClipReturnMenu:StoryClip
{
	public override void ClipAct()
	{
		Time.timeScale=1;
		LevelLoader.instance.Load_Menu();
	}
}
