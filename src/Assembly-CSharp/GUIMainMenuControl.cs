/**
 * GUIMainMenuControl.cs
 * 
 **/
using UnityEngine;

/// <summary>
/// Holds the main-menu panels and is reached through static methods. Awake registers the single
/// instance, then sizes and hides every panel. The static ShowGUI and DisableGUI calls forward to
/// that instance, or log an error and do nothing if no instance is registered.
/// </summary>
public class GUIMainMenuControl : MonoBehaviour {
	
	public const int STATE_MainMenu_ExtraGold = 0;
	public const int STATE_MainMenu_UnLockGod = 1;
	public const int STATE_MainMenu_DoubleGold = 2;

	
	private const int STATE_MainMenu_Total = 3 ;

	/// <summary>
	/// These aliases equal the state indices, so ShowGUI(DoubleGoldGUI) opens slot 2 of
	/// state_MainMenu_list.
	/// </summary>
	public const int ToMenuGUI = STATE_MainMenu_ExtraGold;
	public const int UnLockGodGUI = STATE_MainMenu_UnLockGod;
	public const int DoubleGoldGUI = STATE_MainMenu_DoubleGold;

	public class WindowID
	{
		public const int ShopWindow = STATE_MainMenu_DoubleGold;
	}
	private static GUIMainMenuControl guiMainmenucontrol;
	private static CharaControl showData;

	/// <summary>
	/// Panels are indexed by the state constants and filled in the inspector. A state outside 0 to
	/// Length-1 passed to showGUI or disableGUISingle throws IndexOutOfRangeException.
	/// </summary>
	public GUIMainMenuDefault[] state_MainMenu_list = new GUIMainMenuDefault[STATE_MainMenu_Total];
	
	private void Awake(){
		guiMainmenucontrol = this;
		
		SetGUISize();

		for(int i = 0;i < state_MainMenu_list.Length;i++){
			state_MainMenu_list[i].gameObject.SetActive(false);
		}
	}
	
	public static void ShowGUI(int state){
		ShowGUI(state,null);
	}
	
	public static void ShowGUI(int state,CharaControl data){
		if(guiMainmenucontrol == null){
			Debug.LogError("No GUIMainMenuControl");
			return ;
		}
		
		// showData is static and outlives this call. Because the one-argument overload passes
		// null, it also clears any data left by an earlier call.
		showData = data;

		guiMainmenucontrol.showGUI(state);
	}

	public void showGUI(int state){
		// The panel is activated first, so it is already active when its Action runs with the
		// stored data.
		state_MainMenu_list[state].gameObject.SetActive(true);
		
		state_MainMenu_list[state].Action(showData);
	}
	
	public void SetGUISize(){
		for(int i = 0;i < state_MainMenu_list.Length;i++){
			state_MainMenu_list[i].SetGUISize();
		}
	}
	
	public static  void DisableGUI(){
		if(guiMainmenucontrol == null){
			Debug.LogError("No GUIMainMenuControl");
			return ;
		}
		guiMainmenucontrol.disableGUI();
	}
	
	public static  void DisableGUI(int state){
		if(guiMainmenucontrol == null){
			Debug.LogError("No GUIMainMenuControl");
			return ;
		}
		guiMainmenucontrol.disableGUISingle(state);
	}
	
	public void disableGUI(){
		// The bound is the Total constant rather than the list length, so the list must hold at
		// least three entries.
		for(int i = 0;i < STATE_MainMenu_Total;i++){
			state_MainMenu_list[i].gameObject.SetActive(false);
		}
	}
	
	public void disableGUISingle(int state){
		state_MainMenu_list[state].gameObject.SetActive(false);
	}

	private void OnDestroy(){
		// Once the static reference is cleared, later static calls log an error instead of
		// reaching a destroyed object.
		guiMainmenucontrol = null;
		if(state_MainMenu_list != null){
			for(int i = 0;i < state_MainMenu_list.Length;i++){
				state_MainMenu_list[i] = null;
			}
			state_MainMenu_list = null;
		}
	}

}
