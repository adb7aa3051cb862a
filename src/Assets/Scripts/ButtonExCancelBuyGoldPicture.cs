/*
 * Picture-layout cancel; closes the same extra buy gold panel.
 */
using UnityEngine;

public class ButtonExCancelBuyGoldPicture : MonoBehaviour {
	
	public void OnButtonRelease(){
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPBuyGoldUI);
	}
	
}
