/*
 * Holds the single GUI camera in a static field, together with a table of GUIDefault panels
 * indexed by the STATE_ constants. The static ShowGUI, ShowGUIOnly and DisableGUI calls forward to
 * that instance, and they log an error when no instance exists. Showing a panel activates its
 * object and calls its Action with the CharaControl held in showData. Awake registers the
 * instance, sizes every panel and hides them all, so a panel appears only through these calls.
 */
using UnityEngine;

public class GUICamera : MonoBehaviour
{
	/// <summary>
	/// Needs one panel per STATE_ value. The show and hide loops index up to STATE_Total.
	/// </summary>
	public GUIDefault[] state_list = new GUIDefault[(int)STATE_Total];
	
	private static GUICamera guiCamera;
	
	void Awake()
	{
		guiCamera = this;
		SetGUISize();
		for (int i=0;i<state_list.Length;i++)
			state_list[i].gameObject.SetActive(false);
	}
	
	public static Camera getGuiCamera()
	{
		if (guiCamera == null)
			return null;
		return guiCamera.GetComponent<Camera>();
	}
	
	public const int STATE_TeleBlack	
		= 0;
	public const int STATE_Gui			
		= 1;
	public const int STATE_Skill		
		= 2;
	public const int STATE_Pause		
		= 3;
	public const int STATE_Dialog		
		= 4;
	public const int STATE_GameClear	
		= 5;
	public const int STATE_GameOver		
		= 6;
	public const int STATE_StartWhenRetry 
		= 7;
	public const int STATE_ColdTimeHalf
		= 8;
	public const int STATE_HeroRevive
		= 9;
	public const int STATE_PauseExtraCP_BuyGold
		= 10;
	public const int STATE_PauseExtraCP_DoubleGold
		= 11;
	public const int STATE_PauseExtraCP_UnLockGod
		= 12;
	public const int STATE_ReturnMain
		= 13;
	private const int STATE_Total = 14;

	/// <summary>
	/// These are other names for the same slots.
	/// </summary>
	public const int ColdTimeHalfUI = STATE_ColdTimeHalf;
	public const int Heroine_ReviveUI = STATE_HeroRevive;
	public const int ExtraPauseCPBuyGoldUI = STATE_PauseExtraCP_BuyGold;
	public const int ExtraPauseCPDoubleGoldUI = STATE_PauseExtraCP_DoubleGold;
	public const int ExtraPauseCPUnLockGodUI = STATE_PauseExtraCP_UnLockGod;

	public class WindowID
	{
		public const int BlackScreen = STATE_TeleBlack;
		public const int DialogBox = STATE_Dialog;
	}
	
	/// <summary>
	/// Kept between calls. ShowGUI(state) sets it to null, while ShowGUIOnly reuses whatever the
	/// last ShowGUI stored.
	/// </summary>
	private static CharaControl showData;
	public static void ShowGUI(int state){
		ShowGUI(state, null);
	}
	
	public static void ShowGUI(int state , CharaControl data){
		if (guiCamera == null )
		{
			Debug.LogError("No GuiCamera");
			return;
		}
		showData = data;
		guiCamera.showGUI(state);
	}
	
	public static void ShowGUIOnly(int state){
		if (guiCamera == null )
		{
			Debug.LogError("No GuiCamera");
			return;
		}
		
		guiCamera.showGUIOnly(state);
	}
	
	public void showGUI(int state){
		state_list[state].gameObject.SetActive(true);
		state_list[state].Action(showData);
	}
	
	/// <summary>
	/// Hides every panel first, so only the requested panel stays active.
	/// </summary>
	public void showGUIOnly(int state){
		for (int i=0;i<STATE_Total;i++)
			state_list[i].gameObject.SetActive(false);
		state_list[state].gameObject.SetActive(true);
		state_list[state].Action(showData);
	}
	
	public static void DisableGUI(){
		if (guiCamera == null )
		{
			Debug.LogError("No GuiCamera");
			return;
		}
		guiCamera.disableGUI();
	}
	
	public static void DisableGUI(int state){
		if (guiCamera == null )
		{
			Debug.LogError("No GuiCamera");
			return;
		}
		guiCamera.disableGUISingle(state);
	}
	
	public void disableGUI(){
		for(int i=0; i<STATE_Total; i++ ){
			state_list[i].gameObject.SetActive(false);
		}
	}
	
	public void disableGUISingle(int state){
		state_list[state].gameObject.SetActive(false);
	}       
	
	public void SetGUISize(){
		for (int i=0; i<state_list.Length; i++)
			state_list[i].SetGUISize();
	}
	
	/// <summary>
	/// Requires a registered GUICamera.
	/// </summary>
	public static void FadeOutBlack(){
		guiCamera.fadeOutBlack();
	}
	
	public void fadeOutBlack(){
		// Slot 0 is STATE_TeleBlack, the black-screen panel, so the message goes to its
		// components.
		state_list[0].gameObject.SendMessage("FadeOutBlack");
	}
	
	/// <summary>
	/// Clears the static reference, so later static calls log an error instead of reaching a
	/// destroyed object.
	/// </summary>
	void OnDestroy(){
		guiCamera = null;
		if (state_list != null)
		{
			for(int i = 0 ; i < state_list.Length ; i++)
				state_list[i] = null;
			state_list = null;
		}
	}
}
