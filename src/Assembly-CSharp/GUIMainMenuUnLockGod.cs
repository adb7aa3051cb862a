/**
 * GUIMainMenuUnLockGod.cs
 * 
 **/

using UnityEngine;

/// <summary>
/// Main-menu panel that behaves like the double-gold panel. Action sets a language-dependent
/// background, activates itself, publishes itself as instance and sets its caption text.
/// </summary>
public class GUIMainMenuUnLockGod : GUIMainMenuDefault {

	public ButtonCloseUnLockGodGUI buttoncloseunlockgodgui;
	public ButtonGoToUnLockGod buttongotounlockgod;
	public SpriteText MainMenuUnLockGodString;
	public GameObject MainMenuUnLockGodBack;

	public Material[] UnLockGodMaterial = new Material[2];

	
	public static GUIMainMenuUnLockGod instance = null;
	
	public override void Action(CharaControl data){
		SetMaterial();
		gameObject.SetActive(true);
		instance = this;
		SetText();
	}
	
	public override void SetGUISize(){
	}

	public void SetText(){
		MainMenuUnLockGodString.SetFont(LanguageManager.instance.curTextAsset, LanguageManager.instance.curLanguageMat);
		MainMenuUnLockGodString.Text = TextTable.get_UITextByID(259);
	}

	public void SetMaterial(){
		// Index 0 holds the Chinese background and index 1 holds the background for all other
		// languages.
		if(LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese){
			MainMenuUnLockGodBack.renderer.material = UnLockGodMaterial[0];
		}else{
			MainMenuUnLockGodBack.renderer.material = UnLockGodMaterial[1];
		}
	}

}
