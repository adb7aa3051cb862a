/*
 * Chooses and shows one extra charging-point offer on the revive panel. SetProcess draws an
 * ExtraCPAbility at random from the offers the player does not already own and stores it in the
 * static GUIHeroRevive.useCPNum. SetTextAndPicture then loads the matching material and texts, and
 * shows the picture with its use and cancel buttons. Releasing the button hands off to
 * buttonExtraCPConfirm.WaitPaidExtraCP.
 */
using UnityEngine;

public class ButtonECPusePicture : MonoBehaviour {

	
	public GUIHeroRevive heroRevive;
	
	public void OnButtonRelease()
	{
		heroRevive.buttonExtraCPConfirm.WaitPaidExtraCP();
	}
	
	public void SetProcess()
	{
		// rand stays -1 on paths that take no roll.
		int rand = -1;
		// With more than one character control, offers come from cold-time-half, double gold and
		// buy gold. Otherwise they come from buy gold and UnLockGoldMode.
		if(ChaData.charaControls.Length > 1)
		{
			if(StateControl.UseColdTimeHalf){
				// With both cold-time-half and double gold already owned, buy gold is the only
				// choice.
				if(PlayerData.GoldDoubleFlag){
					GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;}
				else{
					// Random.Range with int bounds excludes the upper bound, so (0,2) yields 0 or
					// 1: an even split.
					rand = Random.Range(0,2);
					if(rand==0){
						GUIHeroRevive.useCPNum = ExtraCPAbility.DoubleGold;}
					else{
						GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;}
				}
			}else{
				if(PlayerData.GoldDoubleFlag){
					rand = Random.Range(0,2);
					if(rand==0){
						GUIHeroRevive.useCPNum = ExtraCPAbility.ColdTimeHalf;}
					else{
						GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;}
				}else{
					// Nothing owned gives three equal outcomes; for example, rand 1 gives
					// DoubleGold.
					rand = Random.Range(0,3);
					if(rand==0){
						GUIHeroRevive.useCPNum = ExtraCPAbility.ColdTimeHalf;}
					else if(rand==1){
						GUIHeroRevive.useCPNum = ExtraCPAbility.DoubleGold;}
					else{
						GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;}
				}
			}
		}
		else
		{
			// Buy gold is always available, so every path assigns useCPNum.
			if(PlayerData.UnLockGodModeFlag){
				GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;}
			else{
				rand = Random.Range(0,2);
				if(rand==0){
					GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;}
				else{
					GUIHeroRevive.useCPNum = ExtraCPAbility.UnLockGoldMode;}
			}
		}
		
		SetTextAndPicture();
	}
	
	public void SetTextAndPicture()
	{
		getMaterialAndText();
		heroRevive.ChargingPointsPicture.SetActive(true);
		heroRevive.buttonECPusePicture.gameObject.SetActive(true);
		heroRevive.buttonECPcancelPicture.gameObject.SetActive(true);
	}
	
	public void getMaterialAndText()
	{
		// Each offer takes a Chinese or non-Chinese material from HRAllMaterial and sets strings 7
		// and 9 from the text table.
		if(GUIHeroRevive.useCPNum == ExtraCPAbility.ColdTimeHalf)
		{
			if(LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese){
				heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[12];}
			else{
				heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[13];}
			heroRevive.HeroReviveString[7].Text = TextTable.get_UITextByID(248);
			heroRevive.HeroReviveString[9].Text = TextTable.get_UITextByID(259);
		}
		else if(GUIHeroRevive.useCPNum == ExtraCPAbility.DoubleGold)
		{
			if(LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese){
				heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[14];}
			else{
				heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[15];}
			heroRevive.HeroReviveString[7].Text = TextTable.get_UITextByID(254);
			heroRevive.HeroReviveString[9].Text = TextTable.get_UITextByID(259);
		}
		else if(GUIHeroRevive.useCPNum == ExtraCPAbility.BuyGold)
		{
			heroRevive.HeroReviveString[7].Text = TextTable.get_UITextByID(269);
			heroRevive.HeroReviveString[9].Text = TextTable.get_UITextByID(260);
			// The buy gold picture follows the package level. Levels 0 to 4 map to materials 0 to
			// 4 in Chinese and 5 to 9 otherwise; any other level leaves the previous material in
			// place.
			if(LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese){
				switch(PlayerData.MoneyPackageLevel){
				case 0:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[0];
					break;
				case 1:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[1];
					break;
				case 2:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[2];
					break;
				case 3:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[3];
					break;
				case 4:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[4];
					break;
				}
			}else{
				switch(PlayerData.MoneyPackageLevel){
				case 0:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[5];
					break;
				case 1:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[6];
					break;
				case 2:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[7];
					break;
				case 3:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[8];
					break;
				case 4:heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[9];
					break;
				}}
		}
		else if(GUIHeroRevive.useCPNum == ExtraCPAbility.UnLockGoldMode)
		{
			if(LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese){
				heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[16];}
			else{
				heroRevive.ChargingPointsPicture.renderer.material = heroRevive.HRAllMaterial[17];}
			heroRevive.HeroReviveString[7].Text = TextTable.get_UITextByID(256);
			heroRevive.HeroReviveString[9].Text = TextTable.get_UITextByID(259);
			
			// Only the god-mode offer moves the use button and string 9, and the other offers do
			// not move them back.
			heroRevive.buttonECPusePicture.gameObject.transform.localPosition = new Vector3(0.56f,0.6f,-0.8f);
			heroRevive.HeroReviveString[9].gameObject.transform.localPosition = new Vector3(0.568f,1.148f,-0.787f);
		}
	}
	
}
