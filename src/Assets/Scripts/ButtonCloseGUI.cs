/*
 * Closes the main-menu ToMenuGUI panel when the button is released.
 */
using UnityEngine;

public class ButtonCloseGUI : MonoBehaviour {
	
	public void OnButtonRelease(){
		GUIMainMenuControl.DisableGUI(GUIMainMenuControl.ToMenuGUI);
	}
	
}
