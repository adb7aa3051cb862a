/*
 * Closes the extra double gold panel without starting a purchase.
 */
using UnityEngine;

public class ButtonExCancelDoubleGold : MonoBehaviour {
	
	public void OnButtonRelease(){
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPDoubleGoldUI);
	}
	
}
