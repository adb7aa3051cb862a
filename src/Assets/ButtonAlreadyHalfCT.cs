/*
 * Closes the CONTROL.HALFCD GUI when this button is released.
 */
using UnityEngine;

public class ButtonAlreadyHalfCT : MonoBehaviour {
	public void OnButtonRelease()
	{
		GUICamera.DisableGUI(CONTROL.HALFCD);
	}
}
