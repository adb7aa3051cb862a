/**
 * GUIMainMenuDoubleGold.cs
 * 
 **/

using UnityEngine;

/// <summary>
/// Main-menu panel whose Action ignores its data argument. It picks a background material for the
/// current language, activates itself, registers as the static instance and fills its caption in
/// the current language font.
/// </summary>
public class GUIMainMenuDoubleGold : GUIMainMenuDefault {

	public ButtonCloseDoubleGoldGUI buttonclosedoublegoldgui;
	public ButtonGoToDoubleGold buttongotodoublegold;
	public SpriteText MainMenuDoubleGoldString;
	public GameObject MainMenuDoubleGoldBack;

	public Material[] DoubleGoldMaterial = new Material[2];

	
	public static GUIMainMenuDoubleGold instance = null;

	public override void Action(CharaControl data){
		SetMaterial();
		gameObject.SetActive(true);
		instance = this;
		SetText();
	}
	

	public override void SetGUISize(){
	}
	

	public void SetText(){
		MainMenuDoubleGoldString.SetFont(LanguageManager.instance.curTextAsset, LanguageManager.instance.curLanguageMat);
		MainMenuDoubleGoldString.Text = TextTable.get_UITextByID(259);
	}

	public void SetMaterial(){
		// Slot 0 is used for Chinese and slot 1 for every other language, so both materials must
		// be assigned.
		if(LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese){
			MainMenuDoubleGoldBack.renderer.material = DoubleGoldMaterial[0];
		}else{
			MainMenuDoubleGoldBack.renderer.material = DoubleGoldMaterial[1];
		}
	}

}
