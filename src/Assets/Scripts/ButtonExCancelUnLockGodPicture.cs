/*
 * Picture-layout cancel; closes the same extra unlock god panel.
 */
using UnityEngine;

public class ButtonExCancelUnLockGodPicture : MonoBehaviour {

	public void OnButtonRelease(){
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPUnLockGodUI);
	}
	
}
