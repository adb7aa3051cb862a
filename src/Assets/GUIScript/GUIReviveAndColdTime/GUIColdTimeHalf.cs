/*
 * Panel shown through GUICamera that offers ColdTimeHalf. Action registers the static instance and
 * picks which buttons and strings are visible. If StateControl.UseColdTimeHalf is set, only the
 * already-used button and strings 4, 5 and 9 are shown. Otherwise the apply and return pair is
 * shown, either in the picture version with a material chosen by language, or in the plain text
 * version. SetText then reloads the font and text of all eleven strings, and needs
 * LanguageManager.instance to be set.
 */
using UnityEngine;

public class GUIColdTimeHalf : GUIDefault {
	public static GUIColdTimeHalf instance = null;
	public ButtonConfirmForCDTime buttonCDTime;
	public ButtonColdTimeHalfApply buttonApply;
	public ButtonReturnPause buttonReturn;
	public ButtonAlreadyHalfCT buttonAlready;
	public ButtonCDPaidFailure buttonFailure;
	public ButtonCoinNoEnough buttonCoinNoEnough;
	
	//EP
	public GameObject ColdTimePicture;
	public GameObject ColdTimeBack;
	public ButtonCTHalfApplyPicture buttonApplyPicture;
	public ButtonReturnPausePicture buttonReturnPicture;
	/// <summary>
	/// Action never shows strings 3, 6, 7 or 8; they receive text only in SetText.
	/// </summary>
	public SpriteText[] ColdTimeString = new SpriteText[11];
	public Material[] EPColdTimeMaterial = new Material[2];
	
	public override void Action(CharaControl data)
	{
		instance = this;
		gameObject.SetActive(true);
		if (!StateControl.UseColdTimeHalf)
		{
			// Offer state: the result buttons and strings 3 to 8 are hidden before one of the two
			// layouts is chosen.
			buttonCDTime.gameObject.SetActive(false);
			buttonAlready.gameObject.SetActive(false);
			buttonFailure.gameObject.SetActive(false);
			buttonCoinNoEnough.gameObject.SetActive(false);
			
			ColdTimeString[3].gameObject.SetActive(false);
			ColdTimeString[4].gameObject.SetActive(false);
			ColdTimeString[5].gameObject.SetActive(false);
			ColdTimeString[6].gameObject.SetActive(false);
			ColdTimeString[7].gameObject.SetActive(false);
			ColdTimeString[8].gameObject.SetActive(false);
			
			//EP
			if(VersionControl.UsePictureVer)
			{
				//EP disable old picture
				buttonApply.gameObject.SetActive(false);
				buttonReturn.gameObject.SetActive(false);
				ColdTimeString[0].gameObject.SetActive(false);
				ColdTimeString[1].gameObject.SetActive(false);
				ColdTimeString[2].gameObject.SetActive(false);
				ColdTimeString[9].gameObject.SetActive(false);
				
				//EP set material
				SetMaterial();
				//EP ready up new picitures
				ColdTimePicture.SetActive(true);
				buttonApplyPicture.gameObject.SetActive(true);
				buttonReturnPicture.gameObject.SetActive(true);
				ColdTimeString[10].gameObject.SetActive(true);
				// The background is enlarged to fit the picture. The text branch does not set this
				// scale, so it stays as last set.
				ColdTimeBack.transform.localScale = new Vector3(7,1,6.4f);
			}
			else
			{
				buttonApply.gameObject.SetActive(true);
				buttonReturn.gameObject.SetActive(true);
				ColdTimeString[0].gameObject.SetActive(true);
				ColdTimeString[1].gameObject.SetActive(true);
				ColdTimeString[2].gameObject.SetActive(true);
				ColdTimeString[9].gameObject.SetActive(true);
				ColdTimePicture.SetActive(false);
				buttonApplyPicture.gameObject.SetActive(false);
				buttonReturnPicture.gameObject.SetActive(false);
				ColdTimeString[10].gameObject.SetActive(false);
			}
		}
		else
		{
			// Already used: only the already-used button stays active. The picture objects and
			// picture buttons are not changed by this branch.
			buttonCDTime.gameObject.SetActive(false);
			buttonApply.gameObject.SetActive(false);
			buttonReturn.gameObject.SetActive(false);
			buttonAlready.gameObject.SetActive(true);
			buttonFailure.gameObject.SetActive(false);
			buttonCoinNoEnough.gameObject.SetActive(false);
			
			ColdTimeString[0].gameObject.SetActive(false);
			ColdTimeString[1].gameObject.SetActive(false);
			ColdTimeString[2].gameObject.SetActive(false);
			ColdTimeString[3].gameObject.SetActive(false);
			ColdTimeString[4].gameObject.SetActive(true);
			ColdTimeString[5].gameObject.SetActive(true);
			ColdTimeString[6].gameObject.SetActive(false);
			ColdTimeString[7].gameObject.SetActive(false);
			ColdTimeString[8].gameObject.SetActive(false);
			ColdTimeString[9].gameObject.SetActive(true);
			ColdTimeString[10].gameObject.SetActive(false);
		}
		SetText();
	}

	public override void SetGUISize(){
		
	}
	
	public void SetText()
	{
		// Fonts are set before the texts, so the new strings use the current language's font asset
		// and material.
		for(int i = 0 ; i < ColdTimeString.Length ; i++)
		{
			ColdTimeString[i].SetFont(LanguageManager.instance.curTextAsset
																		, LanguageManager.instance.curLanguageMat);
		}
		ColdTimeString[0].Text = TextTable.get_UITextByID(0);
		ColdTimeString[1].Text = TextTable.get_UITextByID(1);
		if (VersionControl.ShowTordaVexVersion)
		{
			ColdTimeString[2].Text = TextTable.get_UITextByID(244);
			ColdTimeString[3].Text = TextTable.get_UITextByID(245);
		}
		else
		{
			ColdTimeString[2].Text = TextTable.get_UITextByID(228);
			ColdTimeString[3].Text = TextTable.get_UITextByID(229);
		}
		ColdTimeString[4].Text = TextTable.get_UITextByID(0);
		ColdTimeString[5].Text = TextTable.get_UITextByID(230);
		ColdTimeString[6].Text = TextTable.get_UITextByID(106);
		ColdTimeString[7].Text = TextTable.get_UITextByID(105);
		ColdTimeString[8].Text = TextTable.get_UITextByID(206);
		//EP
		ColdTimeString[9].Text = TextTable.get_UITextByID(248);
		ColdTimeString[10].Text = TextTable.get_UITextByID(259);
	}
	
	public void SetMaterial()
	{
        // Chinese uses material 0, and every other language uses material 1.
        if (LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese)
			ColdTimePicture.renderer.material = EPColdTimeMaterial[0];
		else
			ColdTimePicture.renderer.material = EPColdTimeMaterial[1];
	}
	
	void OnDestroy(){
		instance = null;
	}
}
