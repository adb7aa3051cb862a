/// <summary>
/// 主選單的視窗：GUIMainMenuControl.ShowGUI 的視窗編號
/// </summary>
public class GUIMainMenu
{
	public enum GUIType
	{
		//兌換解鎖神模式(GUIMainMenuUnLockGod，GUIMainMenuControl.STATE_MainMenu_UnLockGod)
		MainMenu_to_Exchange = 1,
	}
}
