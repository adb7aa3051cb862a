/*
 * Closes the extra buy gold panel without starting a purchase.
 */
using UnityEngine;

public class ButtonExCancelBuyGold : MonoBehaviour {
	
	public void OnButtonRelease(){
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPBuyGoldUI);
	}
	
}
