/*
 * Shows the double-gold panel in one of three states. When PlayerData.GoldDoubleFlag is set, only
 * the confirm button and labels 2, 3 and 7 appear, whatever the picture setting. Otherwise,
 * VersionControl.UsePictureVer picks a picture or text layout with use and cancel buttons, and the
 * picture material is chosen by language. Action records the static instance, toggles the elements
 * and resizes the backing, then calls SetText, which reads the flag again to pick label 3's text.
 */
using UnityEngine;

public class GUIExtraPauseCPDoubleGold : GUIDefault
{
	/// <summary>
	/// Assigned on each Action call and cleared in OnDestroy, so it is null until the panel is
	/// first shown.
	/// </summary>
	public static GUIExtraPauseCPDoubleGold instance = null;
	
	public ButtonExUseDoubleGold buttonexusedoublegold;
	public ButtonExCancelDoubleGold buttonexcanceldoublegold;
	public ButtonExConfirmDoubleGold buttonexconfirmdoublegold;
	
	/// <summary>
	/// Nine slots, all used: Action and SetText index 0 to 8, and SetText touches every element, so
	/// none may be null.
	/// </summary>
	public SpriteText[] ExCPDoubleGoldString = new SpriteText[9];
	
	public GameObject ExDoubleGoldPicture;
	public ButtonExUseDoubleGoldPicture buttonExuseDGpicture;
	public ButtonExCancelDoubleGoldPicture buttonExcancelDGpicture;
	/// <summary>
	/// Entry 0 is used for Chinese, entry 1 for every other language.
	/// </summary>
	public Material[] EPDoubleGoldMaterial=new Material[2];
	public GameObject ExDoubleGoldBack;
	
	public override void Action(CharaControl data)
	{
		instance = this;
		gameObject.SetActive(true);
		
		
		// With the flag set, the text layout is used even when the picture version is on, and the
		// backing keeps the wider 10 on x.
		if(PlayerData.GoldDoubleFlag){
			buttonexusedoublegold.gameObject.SetActive (false);
			buttonexcanceldoublegold.gameObject.SetActive (false);
			buttonexconfirmdoublegold.gameObject.SetActive (true);
			
			ExCPDoubleGoldString[0].gameObject.SetActive(false);
			ExCPDoubleGoldString[1].gameObject.SetActive(false);
			ExCPDoubleGoldString[2].gameObject.SetActive(true);
			ExCPDoubleGoldString[3].gameObject.SetActive(true);
			ExCPDoubleGoldString[7].gameObject.SetActive(true);

			ExDoubleGoldPicture.SetActive (false);
			buttonExuseDGpicture.gameObject.SetActive(false);
			buttonExcancelDGpicture.gameObject.SetActive(false);
			ExCPDoubleGoldString[8].gameObject.SetActive(false);
			
			ExDoubleGoldBack.transform.localScale=new Vector3(10f,1f,6.4f);
		}else{
			// With the flag unset, the confirm button and label 2 are hidden in both layouts.
			buttonexconfirmdoublegold.gameObject.SetActive (false);
			ExCPDoubleGoldString[2].gameObject.SetActive(false);
			if(VersionControl.UsePictureVer){
				buttonexusedoublegold.gameObject.SetActive (false);
				buttonexcanceldoublegold.gameObject.SetActive (false);
				
				ExCPDoubleGoldString[0].gameObject.SetActive(false);
				ExCPDoubleGoldString[1].gameObject.SetActive(false);
				ExCPDoubleGoldString[3].gameObject.SetActive(false);
				ExCPDoubleGoldString[7].gameObject.SetActive(false);
				
				// The material is assigned before the picture is activated, so it first appears
				// with the current language's image.
				SetMaterial();
				ExDoubleGoldPicture.SetActive (true);
				buttonExuseDGpicture.gameObject.SetActive(true);
				buttonExcancelDGpicture.gameObject.SetActive(true);
				ExCPDoubleGoldString[8].gameObject.SetActive(true);
				
				ExDoubleGoldBack.transform.localScale=new Vector3(7f,1f,6.4f);
			}else{
				buttonexusedoublegold.gameObject.SetActive (true);
				buttonexcanceldoublegold.gameObject.SetActive (true);
				
				ExCPDoubleGoldString[0].gameObject.SetActive(true);
				ExCPDoubleGoldString[1].gameObject.SetActive(true);
				ExCPDoubleGoldString[3].gameObject.SetActive(true);
				ExCPDoubleGoldString[7].gameObject.SetActive(true);

				ExDoubleGoldPicture.SetActive (false);
				buttonExuseDGpicture.gameObject.SetActive(false);
				buttonExcancelDGpicture.gameObject.SetActive(false);
				ExCPDoubleGoldString[8].gameObject.SetActive(false);

				ExDoubleGoldBack.transform.localScale=new Vector3(10f,1f,6.4f);
			}						
		}
		
		// Labels 4, 5 and 6 are hidden on every path, though SetText still fills them in.
		ExCPDoubleGoldString[4].gameObject.SetActive(false);
		ExCPDoubleGoldString[5].gameObject.SetActive (false);
		ExCPDoubleGoldString[6].gameObject.SetActive(false);
		
		SetText ();
	}
	public override void SetGUISize ()
	{
	
	}
	
	public void SetText()
	{
		for(int i=0;i<ExCPDoubleGoldString.Length;i++)
		{
			ExCPDoubleGoldString[i].SetFont(LanguageManager.instance.curTextAsset,LanguageManager.instance.curLanguageMat);	
		}

		ExCPDoubleGoldString[0].Text=TextTable.get_UITextByID(0);
		ExCPDoubleGoldString[1].Text=TextTable.get_UITextByID(1);
		
		ExCPDoubleGoldString[2].Text=TextTable.get_UITextByID(0);
		// This mirrors the first branch in Action, so label 3 matches the layout shown as long as
		// the flag has not changed between the two reads.
		if(PlayerData.GoldDoubleFlag){
			ExCPDoubleGoldString[3].Text=TextTable.get_UITextByID(217);
		}else{
			ExCPDoubleGoldString[3].Text=TextTable.get_UITextByID(215);
		}
		ExCPDoubleGoldString[4].Text=TextTable.get_UITextByID(106);
		ExCPDoubleGoldString[5].Text=TextTable.get_UITextByID(216);
		ExCPDoubleGoldString[6].Text=TextTable.get_UITextByID(105);
		
		ExCPDoubleGoldString[7].Text=TextTable.get_UITextByID(254);
		
		ExCPDoubleGoldString[8].Text=TextTable.get_UITextByID(259);
	}
	
	public void SetMaterial()
	{
		if(LanguageManager.instance.CurLanguage==LanguageManager.Language.Chinese){
			ExDoubleGoldPicture.renderer.material=EPDoubleGoldMaterial[0];
		}else{
			ExDoubleGoldPicture.renderer.material=EPDoubleGoldMaterial[1];
		}
	}
	
	/// <summary>
	/// Drops the static reference when this panel is destroyed.
	/// </summary>
	void OnDestroy () {instance=null;}
	
	
}
