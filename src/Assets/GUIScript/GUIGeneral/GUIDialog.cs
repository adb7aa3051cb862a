/*
 * Drives up to three dialog boxes (up, center, down) through static calls. Action caches this
 * component in the static control and hides everything. ShowString fills one box with a speaker
 * icon, name and text, then grays or hides the box used before it. NextString continues a text
 * that did not fit, starting from its break point. prePos and StringNow hold the active box and
 * text id between calls, so Action must run before any static method.
 */
using UnityEngine;

public class GUIDialog : GUIDefault
{
	public GameObject[] DialogBack = new GameObject[3];
	public GameObject[] DialogGray = new GameObject[3];
	public GUIString[] DialogStr = new GUIString[3];
	public GUIString[] DialogName = new GUIString[3];
	public Renderer[] DialogIcon = new Renderer[3];
	public GameObject ArrowAni;
	public Vector3[] ArrowPos = new Vector3[3];
	public GameObject NextStringButton;
	
	public const int Dialog_Up = 0;
	public const int Dialog_Center = 1;
	public const int Dialog_Down = 2;
	
	static int prePos = -1;
	static int StringNow = -1;
	
	static GUIDialog control;
	
	float ChaSize = -1;
	
	void Awake(){
		if (LanguageManager.instance == null)
			return;
		// The base size comes from the first text sprite, and English text is set 5 smaller than
		// it.
		if (ChaSize == -1)
			ChaSize = DialogStr[0].sprite.characterSize;
		for(int i=0; i<3; i++){
			DialogStr[i].sprite.SetFont( LanguageManager.instance.curTextAsset
																		,LanguageManager.instance.curLanguageMat  );
			DialogName[i].sprite.SetFont( LanguageManager.instance.curTextAsset
																		 , LanguageManager.instance.curLanguageMat );
			if(LanguageManager.instance.CurLanguage == LanguageManager.Language.English){
				DialogStr[i].sprite.SetCharacterSize( ChaSize - 5);
			}
			else{
				DialogStr[i].sprite.SetCharacterSize( ChaSize );
			}
		}
	}
	
	public override void Action(CharaControl data){
		if (control == null)
			control = gameObject.GetComponent<GUIDialog>();
		for(int i=0; i<3; i++){
			control.DialogBack[i].SetActive(false);
			control.DialogGray[i].SetActive(false);
		}
		ArrowAni.SetActive(false);
		NextStringButton.SetActive(false);
		prePos = -1;
	}
	
	public override void SetGUISize(){}
	
	/// <summary>
	/// Used while a line is still being drawn in the current box. It finishes that line at once and
	/// returns false, and it needs prePos to be 0 or more.
	/// </summary>
	public static bool ShowString(){
		//for Default GUI Drawer
		if(!control.DialogStr[prePos].isSet){
			control.DialogStr[prePos].DrawStringFinish();
			return false;
		}
		return true;
	}
	
	public static bool ShowString(int nameID, int strID, int pos, int iconID){
		control.DialogGray[pos].SetActive(false);
		
		control.DialogIcon[pos].material.mainTexture = GetIcon.GetPCIcon(iconID);
		control.DialogBack[pos].SetActive(true);
		control.DialogName[pos].DrawStringFinish(
			TextTable.get_DialogTextByID(nameID) );
		control.ArrowAni.transform.localPosition = control.ArrowPos[pos];
		control.ArrowAni.SetActive(true);
		
		// A false result means the text did not fit. Its id is kept for NextString and the
		// continue button is shown.
		if(!control.DialogStr[pos].Draw(
				TextTable.get_DialogTextByID(strID), 0 )){
			StringNow = strID;
			control.NextStringButton.SetActive(true);
		}
			
		
		// For example, if box 0 spoke and box 2 speaks now, box 0 is grayed. A previous center box
		// is hidden instead, and the same box speaking again changes nothing.
		if(prePos >= 0 && prePos != pos){
			if(prePos != Dialog_Center)
				control.DialogGray[prePos].SetActive(true);
			else
				control.DialogBack[prePos].SetActive(false);
		}
		prePos = pos;
		return true;
	}
	
	public static bool NextString(){
		// Draws the rest of the text from the last breakPoint, and hides the button once the
		// remainder fits.
		if(control.DialogStr[prePos].Draw(
				TextTable.get_DialogTextByID(StringNow),
				 control.DialogStr[prePos].breakPoint)){
			control.NextStringButton.SetActive(false);
		}
		return true;
	}
	
	/// <summary>
	/// Unlike Action, this leaves NextStringButton as it is.
	/// </summary>
	public static void DisableAllString(){
		prePos = -1;
		for(int i=0; i<control.DialogBack.Length; i++){
			control.DialogBack[i].SetActive(false);
			control.DialogGray[i].SetActive(false);
		}
		control.ArrowAni.SetActive(false);
	}
	
	void OnDestroy(){
		control = null;
	}
}
