/**
 * GUIReturnMain.cs
 * 
 **/

using UnityEngine;

public class GUIReturnMain : GUIDefault {
	
	public ButtonReturnMain buttonreturnmain;
	public ButtonCancelReturnMain buttonCancelreturnmain;

	[HideInInspector]
	public float ReturnMainTimeScale;
	[HideInInspector]
	public bool  IsOpenGuiReturnMain;

	// ReturnMainString[0] : 返回主菜单提示框的內容
	// ReturnMainString[1] : 取消提示
	// ReturnMainString[2] : 返回主菜单的提示內容
	// ReturnMainString[3] : 返回主菜单按下返回后的提示框的确认
	
	public SpriteText[] ReturnMainString = new SpriteText[4];
	
	public static GUIReturnMain instance = null;
	/// <summary>
	/// Saves the running timeScale, pauses the game and fills the four captions in the current
	/// language font.
	/// </summary>
	public override void Action(CharaControl data) {
		instance = this;
		gameObject.SetActive(true);
		IsOpenGuiReturnMain = true;
		ReturnMainTimeScale = Time.timeScale;
		Time.timeScale = 0;
		SetText();

	}
	
	public override void SetGUISize(){
		
	}
	
	public void SetText(){
		for(int i = 0; i < ReturnMainString.Length; i++){
			ReturnMainString[i].SetFont(LanguageManager.instance.curTextAsset, LanguageManager.instance.curLanguageMat);
		}
		
		ReturnMainString[0].Text = TextTable.get_UITextByID(0);
		ReturnMainString[1].Text = TextTable.get_UITextByID(1);
		// Entries 2 and 3 both take text ID 42.
		ReturnMainString[2].Text = TextTable.get_UITextByID(42);
		ReturnMainString[3].Text = TextTable.get_UITextByID(42);
	}
	
	void OnDestroy(){
		instance = null;
	}

	/// <summary>
	/// Restores the timeScale saved by the most recent Action on the static instance, so Action
	/// must have run first, and then hides the panel through GUICamera.
	/// </summary>
	public void CloseGUIReturnMain(){
		Time.timeScale = instance.ReturnMainTimeScale;
		instance.IsOpenGuiReturnMain = false;
		GUICamera.DisableGUI(GUICamera.STATE_ReturnMain);		
	}
	
}
