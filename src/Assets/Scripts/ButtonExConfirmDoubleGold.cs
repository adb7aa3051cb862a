/*
 * Runs the extra double gold purchase. WaitDoubleGoldMessage shows a waiting state and requests
 * purchase 4, then ExDoubleGoldSuccess or ExDoubleGoldFail shows the result. Releasing this
 * button, or calling ExDoubleGoldCancel, closes the panel. The static instance is the last enabled
 * copy.
 */
using UnityEngine;

public class ButtonExConfirmDoubleGold : MonoBehaviour {
	
	public GUIExtraPauseCPDoubleGold cpdoublegold;
	public ButtonPauseExtraDoubleGold extradoublegold;
	
	public static ButtonExConfirmDoubleGold instance = null;
	
	void OnEnable()
	{
		ButtonExConfirmDoubleGold.instance = this;
	}
	
	public void OnButtonRelease(){
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPDoubleGoldUI);
	}
	
	public void WaitDoubleGoldMessage()
	{
		cpdoublegold.ExCPDoubleGoldString[4].gameObject.SetActive(true);
		
		// The picture layout hides its picture and buttons and rescales ExDoubleGoldBack. The text
		// layout hides the plain buttons and prompts 0, 1 and 3.
		if(VersionControl.UsePictureVer){
			cpdoublegold.ExCPDoubleGoldString[7].gameObject.SetActive(true);
			cpdoublegold.ExDoubleGoldPicture.SetActive(false);
			cpdoublegold.buttonExuseDGpicture.gameObject.SetActive(false);
			cpdoublegold.buttonExcancelDGpicture.gameObject.SetActive(false);
			cpdoublegold.ExCPDoubleGoldString[8].gameObject.SetActive(false);
			cpdoublegold.ExDoubleGoldBack.transform.localScale = new Vector3(10.0f,1.0f,6.4f);}
		else{
			cpdoublegold.buttonexusedoublegold.gameObject.SetActive(false);
			cpdoublegold.buttonexcanceldoublegold.gameObject.SetActive(false);
			cpdoublegold.ExCPDoubleGoldString[0].gameObject.SetActive(false);
			cpdoublegold.ExCPDoubleGoldString[1].gameObject.SetActive(false);
			cpdoublegold.ExCPDoubleGoldString[3].gameObject.SetActive(false);}
		FeedBackReceiver.instance.PurchaseMoneyPoint(4,false);
	}
	
	public void ExDoubleGoldSuccess()
	{
		gameObject.SetActive(true);
		
		cpdoublegold.ExCPDoubleGoldString[2].gameObject.SetActive(true);
		cpdoublegold.ExCPDoubleGoldString[4].gameObject.SetActive(false);
		cpdoublegold.ExCPDoubleGoldString[5].gameObject.SetActive(true);
		
		// Sets and saves GoldDoubleFlag, then updates the double gold image through
		// extradoublegold.
		PlayerData.GoldDoubleFlag = true;
		PlayerData.SavePlayerData();
		extradoublegold.ChangeExtraDoubleGoldImg();
	}
	
	public void ExDoubleGoldFail()
	{
		// Failure only swaps the waiting string for the fail string; no flag is set and nothing is
		// saved.
		gameObject.SetActive(true);
		
		cpdoublegold.ExCPDoubleGoldString[2].gameObject.SetActive(true);
		cpdoublegold.ExCPDoubleGoldString[4].gameObject.SetActive(false);
		cpdoublegold.ExCPDoubleGoldString[6].gameObject.SetActive(true);
	}
	
	public void ExDoubleGoldCancel()
	{
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPDoubleGoldUI);
	}
}
