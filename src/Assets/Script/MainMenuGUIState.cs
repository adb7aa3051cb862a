/// <summary>
/// 主選單的視窗狀態：GUIMainMenuControl.ShowGUI 的視窗編號
/// </summary>
public class MainMenuGUIState
{
	//金幣包(GUIMainMenuBuyGold，GUIMainMenuControl.STATE_MainMenu_ExtraGold)
	public const int CoinPackage = 0;
}
