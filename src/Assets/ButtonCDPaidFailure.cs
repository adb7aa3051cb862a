/*
 * Turns this object on and switches entries of coldtimehalf.ColdTimeString through PaidFailure: 4
 * and 7 on, 6 off. Releasing the button closes the CONTROL.HALFCD GUI.
 */
using UnityEngine;

public class ButtonCDPaidFailure : MonoBehaviour {

	public static ButtonCDPaidFailure instance = null;

	public GUIColdTimeHalf coldtimehalf;

	void OnEnable()
	{
		// The static instance points to whichever copy was enabled most recently and is not
		// cleared on disable.
		instance = this;
	}
	
	
	public void PaidFailure()
	{
		this.gameObject.SetActive (true);
		
		coldtimehalf.ColdTimeString[4].gameObject.SetActive (true);
		coldtimehalf.ColdTimeString[6].gameObject.SetActive (false);
		coldtimehalf.ColdTimeString[7].gameObject.SetActive (true);
	}
	
	
	public void OnButtonRelease()
	{
		GUICamera.DisableGUI(CONTROL.HALFCD);
	}
}
