/*
 * A story controller for the start sequence: StoryStart registers itself as StoryManager.control,
 * shows the skip button, sets up items, resets ClipNow to -1, shows GUI layer 4 and starts the
 * timer coroutine, and StoryEnd undoes these before starting the area.
 */
using UnityEngine;

public class StoryStartManager : StoryManager{
     public override void StoryStart() {
        if(ButtonSkip.Instance != null)
            ButtonSkip.Instance.MyGameObject.SetActive(true);
        
        StoryManager.control = this;
        SetStoryItems();
        ClipNow = -1;
        StoryManager.isSkip = false;
        GUICamera.ShowGUI(4);
        StartCoroutine(StartCountTime());

    }

	public override void StoryEnd() {
        if(ButtonSkip.Instance!=null)
            ButtonSkip.Instance.MyGameObject.SetActive(false);
        DeleteStoryItems();
        GUICamera.DisableGUI(4); 
        StateControl.AreaStartAfterDialog();
        
        StoryManager.control = null;
	}    
	
	
	public void ShowClipOP(){
		// Stops the running timer coroutine so clip 0 shows at once.
		StopAllCoroutines();
		ClipNow = 0;
		ShowClip();
	}
}
