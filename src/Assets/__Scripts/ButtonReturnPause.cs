/*
 * On release, hides the GUI panel numbered 8 through GUICamera.
 */
using UnityEngine;

public class ButtonReturnPause : MonoBehaviour 
{
	public void OnButtonRelease()
	{
        GUICamera.DisableGUI(8);
	}
}
