/*
 * Closes the main-menu unlock god GUI when the button is released.
 */
using UnityEngine;

public class ButtonCloseUnLockGodGUI : MonoBehaviour {

	public void OnButtonRelease()
	{
		GUIMainMenuControl.DisableGUI(GUIMainMenuControl.UnLockGodGUI);
	}
	
}
