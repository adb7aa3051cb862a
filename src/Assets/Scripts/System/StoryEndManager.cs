/*
 * A StoryManager whose start shows the skip button and GUI 4 and begins counting from clip -1, and
 * whose end hides both, deletes the story items and signals that the player is ready.
 */
using UnityEngine;

public class StoryEndManager : StoryManager
{
	public override void StoryStart()
	{
		if(ButtonSkip.Instance!=null)ButtonSkip.Instance.MyGameObject.SetActive(true);
		
		StoryManager.control=this;
		
		SetStoryItems();
		isSkip=false;
		
		ClipNow=-1;
		GUICamera.ShowGUI(4);
		StartCoroutine(StartCountTime());
	}
	public override void StoryEnd()
	{
		if(ButtonSkip.Instance!=null)ButtonSkip.Instance.MyGameObject.SetActive(false);
		
		DeleteStoryItems();
        GUICamera.DisableGUI(4);
        // If there is no StateControl, the main camera is messaged instead.
        if(StateControl.Instance!=null)StateControl.Instance.PlayerReadyGo();
		else {Camera.main.SendMessage("PlayerReadyGo");}
		StoryManager.control=null;
	}
}
