/*
 * Closes the main-menu double gold GUI when the button is released.
 */
using UnityEngine;

public class ButtonCloseDoubleGoldGUI : MonoBehaviour {

	public void OnButtonRelease()
	{
		GUIMainMenuControl.DisableGUI(GUIMainMenuControl.DoubleGoldGUI);
	}
	
}
