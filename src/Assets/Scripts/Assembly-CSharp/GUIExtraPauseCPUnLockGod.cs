/*
 * Shows the unlock panel in one of three states, driven by PlayerData.UnLockGodModeFlag. When the
 * flag is set, only the confirm button and labels 2, 3 and 7 show, even under the picture version.
 * When it is unset, VersionControl.UsePictureVer picks a picture layout, whose material depends on
 * language, or a text layout with use and cancel buttons. Action stores the static instance, sets
 * visibility and backing width, then calls SetText, which checks the flag again for label 3.
 */
using UnityEngine;

public class GUIExtraPauseCPUnLockGod : GUIDefault
{
	/// <summary>
	/// Set each time Action runs and reset to null by OnDestroy.
	/// </summary>
	public static GUIExtraPauseCPUnLockGod instance = null;
	
	public ButtonExUseUnLockGod buttonexuseunlockgod;
	public ButtonExCancelUnLockGod buttonexcancelunlockgod;
	public ButtonExConfirmUnLockGod buttonexconfirmunlockgod;
	
	/// <summary>
	/// Holds nine labels; indices 0 to 8 are all read by Action and SetText, and SetText sets the
	/// font on each, so every slot must be filled.
	/// </summary>
	public SpriteText[] ExCPUnlockGodString = new SpriteText[9];
	
	public GameObject ExUnLockGodPicture;
	public ButtonExUseUnLockGodPicture buttonExuseULKpicture;
	public ButtonExCancelUnLockGodPicture buttonExcancelULKpicture;	
	/// <summary>
	/// Index 0 is taken for Chinese, index 1 for any other language.
	/// </summary>
	public Material[] EPUnLockGodMaterial=new Material[2];
	public GameObject ExUnLockGodBack;
	
	public override void Action(CharaControl data)
	{
		instance = this;
		gameObject.SetActive(true);
		
		
		
		
		
		
		
		// A set flag forces the text layout with only the confirm button, skipping the
		// picture-version check below.
		if(PlayerData.UnLockGodModeFlag){
			buttonexuseunlockgod.gameObject.SetActive (false);
			buttonexcancelunlockgod.gameObject.SetActive (false);
			buttonexconfirmunlockgod.gameObject.SetActive (true);
			
			ExCPUnlockGodString[0].gameObject.SetActive(false);
			ExCPUnlockGodString[1].gameObject.SetActive(false);
			ExCPUnlockGodString[2].gameObject.SetActive(true);
			ExCPUnlockGodString[3].gameObject.SetActive(true);
			ExCPUnlockGodString[7].gameObject.SetActive(true);

			ExUnLockGodPicture.SetActive (false);
			buttonExuseULKpicture.gameObject.SetActive(false);
			buttonExcancelULKpicture.gameObject.SetActive(false);
			ExCPUnlockGodString[8].gameObject.SetActive(false);
			
			ExUnLockGodBack.transform.localScale=new Vector3(10f,1f,6.4f);
		}else{
			// Both layouts of the unset case hide the confirm button and label 2.
			buttonexconfirmunlockgod.gameObject.SetActive (false);
			ExCPUnlockGodString[2].gameObject.SetActive(false);
			if(VersionControl.UsePictureVer){
				buttonexuseunlockgod.gameObject.SetActive (false);
				buttonexcancelunlockgod.gameObject.SetActive (false);
				
				ExCPUnlockGodString[0].gameObject.SetActive(false);
				ExCPUnlockGodString[1].gameObject.SetActive(false);
				ExCPUnlockGodString[3].gameObject.SetActive(false);
				ExCPUnlockGodString[7].gameObject.SetActive(false);
				
				// Assigning the material before activating the picture means it never shows with a
				// stale image.
				SetMaterial();
				ExUnLockGodPicture.SetActive (true);
				buttonExuseULKpicture.gameObject.SetActive(true);
				buttonExcancelULKpicture.gameObject.SetActive(true);
				ExCPUnlockGodString[8].gameObject.SetActive(true);
				
				// Backing is 7 wide on x for the picture layout and 10 for both text layouts; y
				// and z never change.
				ExUnLockGodBack.transform.localScale=new Vector3(7f,1f,6.4f);
			}else{
				buttonexuseunlockgod.gameObject.SetActive (true);
				buttonexcancelunlockgod.gameObject.SetActive (true);
				
				ExCPUnlockGodString[0].gameObject.SetActive(true);
				ExCPUnlockGodString[1].gameObject.SetActive(true);
				ExCPUnlockGodString[3].gameObject.SetActive(true);
				ExCPUnlockGodString[7].gameObject.SetActive(true);

				ExUnLockGodPicture.SetActive (false);
				buttonExuseULKpicture.gameObject.SetActive(false);
				buttonExcancelULKpicture.gameObject.SetActive(false);
				ExCPUnlockGodString[8].gameObject.SetActive(false);

				ExUnLockGodBack.transform.localScale=new Vector3(10f,1f,6.4f);
			}						
		}
		
		// Labels 4 to 6 end up hidden whichever branch ran, yet still get text in SetText.
		ExCPUnlockGodString[4].gameObject.SetActive(false);
		ExCPUnlockGodString[5].gameObject.SetActive (false);
		ExCPUnlockGodString[6].gameObject.SetActive(false);
		
		SetText ();
	}
	public override void SetGUISize ()
	{
	
	}
	
	public void SetText()
	{
		for(int i=0;i<ExCPUnlockGodString.Length;i++)
		{
			ExCPUnlockGodString[i].SetFont(LanguageManager.instance.curTextAsset,LanguageManager.instance.curLanguageMat);	
		}

		ExCPUnlockGodString[0].Text=TextTable.get_UITextByID(0);
		ExCPUnlockGodString[1].Text=TextTable.get_UITextByID(1);
		
		ExCPUnlockGodString[2].Text=TextTable.get_UITextByID(0);
		// Same flag test as in Action, so label 3's text follows the layout chosen there if the
		// flag is unchanged.
		if(PlayerData.UnLockGodModeFlag){
			ExCPUnlockGodString[3].Text=TextTable.get_UITextByID(220);
		}else{
			ExCPUnlockGodString[3].Text=TextTable.get_UITextByID(218);
		}
		ExCPUnlockGodString[4].Text=TextTable.get_UITextByID(106);
		ExCPUnlockGodString[5].Text=TextTable.get_UITextByID(219);
		ExCPUnlockGodString[6].Text=TextTable.get_UITextByID(105);
		
		ExCPUnlockGodString[7].Text=TextTable.get_UITextByID(256);
		
		ExCPUnlockGodString[8].Text=TextTable.get_UITextByID(259);
	}
	
	public void SetMaterial()
	{
		if(LanguageManager.instance.CurLanguage==LanguageManager.Language.Chinese){
			ExUnLockGodPicture.renderer.material=EPUnLockGodMaterial[0];
		}else{
			ExUnLockGodPicture.renderer.material=EPUnLockGodMaterial[1];
		}
	}
	
	/// <summary>
	/// Clears the static reference so it does not outlive this panel.
	/// </summary>
	void OnDestroy () {instance=null;}
	
	
}
