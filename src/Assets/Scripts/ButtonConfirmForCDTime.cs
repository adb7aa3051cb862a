/*
 * Confirm control for halving skill cold time. showActive turns the panel into a coin-cost
 * confirmation, and WaitPaidHalfCDTime hides controls and requests a purchase through
 * FeedBackReceiver. OnButtonRelease applies the effect, deducts 2500 coins in the
 * ShowTordaVexVersion build, and closes the panel. The static instance holds the most recently
 * enabled copy so other code can reach it.
 */
using UnityEngine;

public class ButtonConfirmForCDTime : MonoBehaviour {
	
	public ButtonColdTimeHalf BCTH; //在這邊連結 ButtonColdTimeHalf 方便存取裏面函數
	public ButtonReturnPause buttonPause;
	public ButtonColdTimeHalfApply buttonApply;
	public GUIColdTimeHalf coldtimehalf;
	
	/// <summary>
	/// Set only in OnEnable; nothing here resets it when the object is disabled.
	/// </summary>
	public static ButtonConfirmForCDTime instance = null;
	
	void OnEnable()
	{
		ButtonConfirmForCDTime.instance = this;
	}
	
	/// <summary>
	/// Called by ButtonCTHalfApplyPicture when the player holds at least 2500 coins. Strings 3 and
	/// 4 replace prompts 0 to 2.
	/// </summary>
	public void showActive()
	{
		gameObject.SetActive(true);
		
		buttonPause.gameObject.SetActive(false);
		buttonApply.gameObject.SetActive(false);
		
		coldtimehalf.ColdTimeString[0].gameObject.SetActive(false);
		coldtimehalf.ColdTimeString[1].gameObject.SetActive(false);
		coldtimehalf.ColdTimeString[2].gameObject.SetActive(false);
		
		coldtimehalf.ColdTimeString[3].gameObject.SetActive(true);
		coldtimehalf.ColdTimeString[4].gameObject.SetActive(true);
		
		coldtimehalf.ColdTimeString[6].gameObject.SetActive(false);
		if(VersionControl.UsePictureVer){
			coldtimehalf.ColdTimeString[9].gameObject.SetActive(true);
			coldtimehalf.ColdTimePicture.SetActive(false);
			coldtimehalf.buttonApplyPicture.gameObject.SetActive(false);
			coldtimehalf.buttonReturnPicture.gameObject.SetActive(false);
			coldtimehalf.ColdTimeString[10].gameObject.SetActive(false);
			coldtimehalf.ColdTimeBack.transform.localScale = new Vector3(10.0f,1.0f,6.4f);}
		
	}
	
	public void WaitPaidHalfCDTime()
	{
		// Hides this confirm button while the purchase result is pending.
		gameObject.SetActive(false);
		if(VersionControl.UsePictureVer){
			coldtimehalf.ColdTimeString[6].gameObject.SetActive(true);
			coldtimehalf.ColdTimeString[9].gameObject.SetActive(true);
			coldtimehalf.ColdTimePicture.SetActive(false);
			coldtimehalf.buttonApplyPicture.gameObject.SetActive(false);
			coldtimehalf.buttonReturnPicture.gameObject.SetActive(false);
			coldtimehalf.ColdTimeString[10].gameObject.SetActive(false);
			coldtimehalf.ColdTimeBack.transform.localScale = new Vector3(10.0f,1.0f,6.4f);}
		else{
			buttonPause.gameObject.SetActive(false);
			buttonApply.gameObject.SetActive(false);
			
			coldtimehalf.ColdTimeString[0].gameObject.SetActive(false);
			coldtimehalf.ColdTimeString[1].gameObject.SetActive(false);
			coldtimehalf.ColdTimeString[2].gameObject.SetActive(false);
			coldtimehalf.ColdTimeString[3].gameObject.SetActive(false);
			coldtimehalf.ColdTimeString[4].gameObject.SetActive(false);
			
			coldtimehalf.ColdTimeString[6].gameObject.SetActive(true);
		}
		
		// Requests purchase 2 only after the panel has been put into its waiting state.
		FeedBackReceiver.instance.PurchaseMoneyPoint(2,false);
	}
	
	public void OnButtonRelease()
	{
		// This guard stops a second application, and a second 2500-coin charge, once the effect is
		// active.
		if(!StateControl.UseColdTimeHalf){
			if(VersionControl.ShowTordaVexVersion)
			{
				PlayerData.money -= 2500 ;
			}
			StateControl.setPlayerSkillColdTime();
			BCTH.ChangeColdTimeHalfImg(); //轉換 ColdTimeHalf 的材質
			GUICamera.DisableGUI(GUICamera.ColdTimeHalfUI);}
	}
	
}
