/*
 * Closes the return-to-main dialog: restores Time.timeScale from GUIReturnMain and clears its open
 * flag.
 */
using UnityEngine;

public class ButtonCancelReturnMain : MonoBehaviour {

	public void OnButtonRelease()
	{
		Time.timeScale = GUIReturnMain.instance.ReturnMainTimeScale;
		GUIReturnMain.instance.IsOpenGuiReturnMain = false;
		GUICamera.DisableGUI(13);
	}
	
}
