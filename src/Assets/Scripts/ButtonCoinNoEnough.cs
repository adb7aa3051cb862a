/*
 * Switches the cold-time-half panel to its not-enough-coins state, hiding its apply and return
 * controls and prompt strings 0 to 2. Releasing this button closes the whole panel.
 */
using UnityEngine;

public class ButtonCoinNoEnough : MonoBehaviour {

	
	public GUIColdTimeHalf coldtimehalf;
	
	public void CoinNoEnough()
	{
		gameObject.SetActive(true);
		
		coldtimehalf.buttonReturn.gameObject.SetActive(false);
		coldtimehalf.buttonApply.gameObject.SetActive(false);
		
		coldtimehalf.ColdTimeString[0].gameObject.SetActive(false);
		coldtimehalf.ColdTimeString[1].gameObject.SetActive(false);
		coldtimehalf.ColdTimeString[2].gameObject.SetActive(false);
		
		coldtimehalf.ColdTimeString[4].gameObject.SetActive(true);
		
		coldtimehalf.ColdTimeString[6].gameObject.SetActive(false);
		coldtimehalf.ColdTimeString[8].gameObject.SetActive(true);
		
		// The picture layout hides its picture, its buttons and string 10, and shows string 9. It
		// sets ColdTimeBack to 10 by 6.4, the same scale the confirm and wait states use.
		if(VersionControl.UsePictureVer){
			coldtimehalf.ColdTimeString[9].gameObject.SetActive(true);
			coldtimehalf.ColdTimePicture.SetActive(false);
			coldtimehalf.buttonApplyPicture.gameObject.SetActive(false);
			coldtimehalf.buttonReturnPicture.gameObject.SetActive(false);
			coldtimehalf.ColdTimeString[10].gameObject.SetActive(false);
			coldtimehalf.ColdTimeBack.transform.localScale = new Vector3(10.0f,1.0f,6.4f);}
		
	}
	
	/// <summary>
	/// Closes the entire ColdTimeHalfUI, not just this message.
	/// </summary>
	public void OnButtonRelease(){
		GUICamera.DisableGUI(GUICamera.ColdTimeHalfUI);
	}
	
}
