/*
 * Picture-layout cancel; closes the same extra double gold panel.
 */
using UnityEngine;

public class ButtonExCancelDoubleGoldPicture : MonoBehaviour {

	public void OnButtonRelease(){
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPDoubleGoldUI);
	}
	
}
