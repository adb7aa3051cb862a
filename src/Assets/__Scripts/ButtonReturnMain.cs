/*
 * Closes the return-to-main panel, restoring the time scale it saved, then loads the menu.
 */
using UnityEngine;

public class ButtonReturnMain : MonoBehaviour
{
    public void OnButtonRelease()
    {
        Time.timeScale = GUIReturnMain.instance.ReturnMainTimeScale;

        GUIReturnMain.instance.IsOpenGuiReturnMain = false;
        GUICamera.DisableGUI((int)GUINumber.ReturnMan);

        LevelLoader.instance.Load_Menu();
    }
}
