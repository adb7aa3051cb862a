/*
 * Shows a purchase panel in one of two layouts chosen by VersionControl.UsePictureVer. The text
 * layout has a use and a cancel button. The picture layout shows an image whose material depends
 * on the current language and PlayerData.MoneyPackageLevel. Action stores itself in the static
 * instance, toggles buttons and labels for the chosen layout and resizes the backing. Only then
 * does it call SetText, so every label, shown or hidden, gets the current font and text.
 */
using UnityEngine;

public class GUIExtraPauseCPBuyGold : GUIDefault
{
	/// <summary>
	/// Set on every Action call and reset to null in OnDestroy, so it stays null until the panel
	/// has been shown once.
	/// </summary>
	public static GUIExtraPauseCPBuyGold instance = null;
	
	public ButtonExUseBuyGold buttonexusebuygold;
	public ButtonExCancelBuyGold buttonexcancelbuygold;
	public ButtonExConfirmBuyGold buttonexconfirmbuygold;
	
	/// <summary>
	/// Not allocated here, so it must hold at least nine non-null labels before Action runs: Action
	/// indexes up to 8, and SetText sets the font on every element.
	/// </summary>
	public SpriteText[] ExCPBuyGoldString;
	
	
	public GameObject ExBuyGoldPicture;
	public ButtonExUseBuyGoldPicture buttonExuseBGpicture;
	public ButtonExCancelBuyGoldPicture buttonExcancelBGpicture;
	/// <summary>
	/// Entries 0–4 serve Chinese and entries 5–9 every other language, each picked by package level
	/// in SetMaterial.
	/// </summary>
	public Material[] EPMoneyPackageMaterial=new Material[10];
	public GameObject ExBuyGoldBack;
	
	public override void Action(CharaControl data)
	{
		instance = this;
		gameObject.SetActive(true);
		
		
		// Labels 2, 4, 5 and 6 are hidden in both layouts, though SetText still fills them in.
		ExCPBuyGoldString[2].gameObject.SetActive(false);
		ExCPBuyGoldString[4].gameObject.SetActive(false);
		ExCPBuyGoldString[5].gameObject.SetActive (false);
		ExCPBuyGoldString[6].gameObject.SetActive(false);
		
		if(VersionControl.UsePictureVer){
			buttonexusebuygold.gameObject.SetActive (false);
			buttonexcancelbuygold.gameObject.SetActive (false);		
			// The confirm button is hidden in both layouts.
			buttonexconfirmbuygold.gameObject.SetActive (false);
			
			ExCPBuyGoldString[0].gameObject.SetActive(false);
			ExCPBuyGoldString[1].gameObject.SetActive(false);
			ExCPBuyGoldString[3].gameObject.SetActive(false);
			ExCPBuyGoldString[7].gameObject.SetActive(false);
			
			SetMaterial();
			ExBuyGoldPicture.SetActive (true);
			buttonExuseBGpicture.gameObject.SetActive(true);
			buttonExcancelBGpicture.gameObject.SetActive(true);
			ExCPBuyGoldString [8].gameObject.SetActive(true);
			
			// The picture layout narrows the backing to 7 on x, against 10 in the text layout; y
			// and z are the same in both.
			ExBuyGoldBack.transform.localScale=new Vector3(7f,1f,6.4f);
		}else{
			buttonexusebuygold.gameObject.SetActive (true);
			buttonexcancelbuygold.gameObject.SetActive (true);
			buttonexconfirmbuygold.gameObject.SetActive (false);
			
			ExCPBuyGoldString [0].gameObject.SetActive(true);
			ExCPBuyGoldString [1].gameObject.SetActive(true);
			ExCPBuyGoldString [3].gameObject.SetActive(true);
			ExCPBuyGoldString [7].gameObject.SetActive(true);

			ExBuyGoldPicture.SetActive (false);
			buttonExuseBGpicture.gameObject.SetActive(false);
			buttonExcancelBGpicture.gameObject.SetActive(false);
			ExCPBuyGoldString [8].gameObject.SetActive(false);
			
			ExBuyGoldBack.transform.localScale=new Vector3(10f,1f,6.4f);
		}
		
		SetText ();
	}
	public override void SetGUISize ()
	{
	
	}
	
	public void SetText()
	{
		for(int i=0;i<ExCPBuyGoldString.Length;i++)
		{
			// Font and material are read from LanguageManager on each call, so a later call picks
			// up the language active at that time.
			ExCPBuyGoldString[i].SetFont(LanguageManager.instance.curTextAsset,LanguageManager.instance.curLanguageMat);	
		}

		
		ExCPBuyGoldString[0].Text=TextTable.get_UITextByID(0);
		ExCPBuyGoldString[1].Text=TextTable.get_UITextByID(1);
		
		ExCPBuyGoldString[2].Text=TextTable.get_UITextByID(0);
		ExCPBuyGoldString[3].Text=TextTable.get_UITextByID(249);
		ExCPBuyGoldString[4].Text=TextTable.get_UITextByID(106);
		ExCPBuyGoldString[5].Text=TextTable.get_UITextByID(250);
		ExCPBuyGoldString[6].Text=TextTable.get_UITextByID(105);
		
		ExCPBuyGoldString[7].Text=TextTable.get_UITextByID(269);
		
		ExCPBuyGoldString[8].Text=TextTable.get_UITextByID(260);
	}
	
	public void SetMaterial()
	{
		// Chinese maps level n to entry n, other languages to entry n + 5; for example, level 2
		// gives entry 2 in Chinese and entry 7 otherwise. A level outside 0–4 matches no case and
		// leaves the previous material in place.
		if(LanguageManager.instance.CurLanguage==LanguageManager.Language.Chinese){
			switch(PlayerData.MoneyPackageLevel){
			case 0:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[0];
				break;
			case 1:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[1];
				break;
			case 2:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[2];
				break;
			case 3:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[3];
				break;
			case 4:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[4];
				break;
			}
		}else{
			switch(PlayerData.MoneyPackageLevel){
			case 0:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[5];
				break;
			case 1:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[6];
				break;
			case 2:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[7];
				break;
			case 3:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[8];
				break;
			case 4:
				ExBuyGoldPicture.renderer.material=EPMoneyPackageMaterial[9];
				break;
			}
		}
	}
	
	void OnDestroy () {instance=null;}
	
	
}
