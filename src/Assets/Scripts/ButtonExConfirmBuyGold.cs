/*
 * Runs the extra buy gold panel through its purchase. WaitBuyMessage puts the panel into a waiting
 * state and requests a purchase from FeedBackReceiver. ExBuyGoldSuccess, ExBuyGoldFail and
 * ExBuyGoldCancel then show the outcome or close the panel, and releasing this button also closes
 * it. The static instance holds the most recently enabled copy.
 */
using UnityEngine;

public class ButtonExConfirmBuyGold : MonoBehaviour {
	
	public GUIExtraPauseCPBuyGold cpbuygold;
	
	public static ButtonExConfirmBuyGold instance = null;
	
	void OnEnable()
	{
		ButtonExConfirmBuyGold.instance = this;
	}
	
	public void OnButtonRelease(){
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPBuyGoldUI);
	}
	
	public void WaitBuyMessage()
	{
		cpbuygold.buttonexusebuygold.gameObject.SetActive(false);
		cpbuygold.buttonexcancelbuygold.gameObject.SetActive(false);
		
		cpbuygold.ExCPBuyGoldString[0].gameObject.SetActive(false);
		cpbuygold.ExCPBuyGoldString[1].gameObject.SetActive(false);
		cpbuygold.ExCPBuyGoldString[3].gameObject.SetActive(false);
		// String 4 is the waiting text; it stays on until success or fail turns it off.
		cpbuygold.ExCPBuyGoldString[4].gameObject.SetActive(true);
		
		if(VersionControl.UsePictureVer){
			cpbuygold.ExCPBuyGoldString[7].gameObject.SetActive(true);
			cpbuygold.ExBuyGoldPicture.SetActive(false);
			cpbuygold.buttonExuseBGpicture.gameObject.SetActive(false);
			cpbuygold.buttonExcancelBGpicture.gameObject.SetActive(false);
			cpbuygold.ExCPBuyGoldString[8].gameObject.SetActive(false);
			cpbuygold.ExBuyGoldBack.transform.localScale = new Vector3(10.0f,1.0f,6.4f);}
		
		// With UseMuneris the purchase id follows the package level, so level 2 requests 8. A
		// level outside 0 to 4 requests nothing. Without it, id 0 is always requested.
		if(VersionControl.UseMuneris){
			switch(PlayerData.MoneyPackageLevel){
			case 0:FeedBackReceiver.instance.PurchaseMoneyPoint(0,false);
				break;
			case 1:FeedBackReceiver.instance.PurchaseMoneyPoint(7,false);
				break;
			case 2:FeedBackReceiver.instance.PurchaseMoneyPoint(8,false);
				break;
			case 3:FeedBackReceiver.instance.PurchaseMoneyPoint(9,false);
				break;
			case 4:FeedBackReceiver.instance.PurchaseMoneyPoint(10,false);
				break;
			}}
		else{
			FeedBackReceiver.instance.PurchaseMoneyPoint(0,false);}
	}
	
	public void ExBuyGoldSuccess()
	{
		// Each success grants the package for the current level and raises the level by one, up to
		// 4, where the 24000000 grant repeats. For example, level 1 adds 1040000 to both money and
		// ForPackageMoney and moves to level 2.
		if(VersionControl.UseMuneris){
			switch(PlayerData.MoneyPackageLevel){
			case 0:cpbuygold.ExCPBuyGoldString[5].Text = TextTable.get_UITextByID(264);
				PlayerData.money += 216000;
				PlayerData.ForPackageMoney += 216000;
				PlayerData.MoneyPackageLevel = 1;
				break;
			case 1:cpbuygold.ExCPBuyGoldString[5].Text = TextTable.get_UITextByID(265);
				PlayerData.money += 1040000;
				PlayerData.ForPackageMoney += 1040000;
				PlayerData.MoneyPackageLevel = 2;
				break;
			case 2:cpbuygold.ExCPBuyGoldString[5].Text = TextTable.get_UITextByID(266);
				PlayerData.money += 2800000;
				PlayerData.ForPackageMoney += 2800000;
				PlayerData.MoneyPackageLevel = 3;
				break;
			case 3:cpbuygold.ExCPBuyGoldString[5].Text = TextTable.get_UITextByID(267);
				PlayerData.money += 9000000;
				PlayerData.ForPackageMoney += 9000000;
				PlayerData.MoneyPackageLevel = 4;
				break;
			case 4:cpbuygold.ExCPBuyGoldString[5].Text = TextTable.get_UITextByID(268);
				PlayerData.money += 24000000;
				PlayerData.ForPackageMoney += 24000000;
				break;
			}}else{
			// Without UseMuneris the grant is a flat 3000 coins, and the package level is left
			// alone.
			cpbuygold.ExCPBuyGoldString[5].Text = TextTable.get_UITextByID(250);
			PlayerData.money += 3000;
		}
		
		// Shows this button again so its release can close the panel after the result.
		gameObject.SetActive(true);
		
		cpbuygold.ExCPBuyGoldString[2].gameObject.SetActive(true);
		cpbuygold.ExCPBuyGoldString[4].gameObject.SetActive(false);
		cpbuygold.ExCPBuyGoldString[5].gameObject.SetActive(true);
		
		// Data is saved only on success; the fail path changes no player data.
		PlayerData.SavePlayerData();
	}
	public void ExBuyGoldFail()
	{
		gameObject.SetActive(true);
		
		cpbuygold.ExCPBuyGoldString[2].gameObject.SetActive(true);
		cpbuygold.ExCPBuyGoldString[4].gameObject.SetActive(false);
		cpbuygold.ExCPBuyGoldString[6].gameObject.SetActive(true);
	}
	public void ExBuyGoldCancel()
	{
		GUICamera.DisableGUI(GUICamera.ExtraPauseCPBuyGoldUI);
	}
}
