/*
 * Closes main-menu GUI 0, resets isGotPackage to -1, then opens the coin-package connection.
 */
using UnityEngine;

public class ButtonGoToBuyGold : MonoBehaviour
{
    public void OnButtonRelease()
    {
        GUIMainMenuControl.DisableGUI(0);
        if (MainMenuHintChecker.isGotPackage != -1)
        {
            MainMenuHintChecker.isGotPackage = -1;
        }
        MainMenuHintChecker.instance.ConnectWaitCoinPackage();
    }
}
