/*
 * Runs the extra unlock god purchase. WaitUnLockGodMessage shows a waiting state and requests
 * purchase 5, then ExUnLockGodSuccess or ExUnLockGodFail shows the result. Releasing this button,
 * or calling ExUnLockGodCancel, closes the panel. The static instance is the last enabled copy.
 */
using UnityEngine;

public class ButtonExConfirmUnLockGod : MonoBehaviour {
	
	public GUIExtraPauseCPUnLockGod cpunlockgod;
	public ButtonPauseExtraUnLockGod extraunlockgod;
	
	public static ButtonExConfirmUnLockGod instance = null;
	
	void OnEnable()
	{
		ButtonExConfirmUnLockGod.instance = this;
	}
	
	public void OnButtonRelease(){
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPUnLockGodUI);
	}
	
	public void WaitUnLockGodMessage()
	{
		// String 4 is the waiting text in both layouts. The picture layout also hides its picture
		// and buttons and rescales ExUnLockGodBack, while the text layout hides the plain buttons
		// and prompts 0, 1 and 3.
		cpunlockgod.ExCPUnlockGodString[4].gameObject.SetActive(true);
		
		if(VersionControl.UsePictureVer){
			cpunlockgod.ExCPUnlockGodString[7].gameObject.SetActive(true);
			cpunlockgod.ExUnLockGodPicture.SetActive(false);
			cpunlockgod.buttonExuseULKpicture.gameObject.SetActive(false);
			cpunlockgod.buttonExcancelULKpicture.gameObject.SetActive(false);
			cpunlockgod.ExCPUnlockGodString[8].gameObject.SetActive(false);
			cpunlockgod.ExUnLockGodBack.transform.localScale = new Vector3(10.0f,1.0f,6.4f);}
		else{
			cpunlockgod.buttonexuseunlockgod.gameObject.SetActive(false);
			cpunlockgod.buttonexcancelunlockgod.gameObject.SetActive(false);
			cpunlockgod.ExCPUnlockGodString[0].gameObject.SetActive(false);
			cpunlockgod.ExCPUnlockGodString[1].gameObject.SetActive(false);
			cpunlockgod.ExCPUnlockGodString[3].gameObject.SetActive(false);}
		FeedBackReceiver.instance.PurchaseMoneyPoint(5,false);
	}
	
	public void ExUnLockGodSuccess()
	{
		gameObject.SetActive(true);
		
		cpunlockgod.ExCPUnlockGodString[2].gameObject.SetActive(true);
		cpunlockgod.ExCPUnlockGodString[4].gameObject.SetActive(false);
		cpunlockgod.ExCPUnlockGodString[5].gameObject.SetActive(true);
		
		// Sets and saves UnLockGodModeFlag. Once set, ButtonECPusePicture.SetProcess no longer
		// offers god mode.
		PlayerData.UnLockGodModeFlag = true;
		PlayerData.SavePlayerData();
		extraunlockgod.ChangeExtraunlockgodImg();
	}
	
	public void ExUnLockGodFail()
	{
		// Failure sets no flag and saves nothing.
		gameObject.SetActive(true);
		
		cpunlockgod.ExCPUnlockGodString[2].gameObject.SetActive(true);
		cpunlockgod.ExCPUnlockGodString[4].gameObject.SetActive(false);
		cpunlockgod.ExCPUnlockGodString[6].gameObject.SetActive(true);
	}
	
	public void ExUnLockGodCancel()
	{
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPUnLockGodUI);
	}
}
