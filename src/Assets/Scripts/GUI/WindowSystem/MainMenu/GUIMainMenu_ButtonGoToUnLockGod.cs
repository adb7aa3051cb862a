/*
 * Closes main-menu GUI 1 and opens the unlock-god-mode store connection.
 */
using UnityEngine;

public class ButtonGoToUnLockGod : MonoBehaviour
{
    public void OnButtonRelease()
    {
        GUIMainMenuControl.DisableGUI(1);
        UnLockGodMode.instance.ConnectUnLockGodModeStore();
    }
}
