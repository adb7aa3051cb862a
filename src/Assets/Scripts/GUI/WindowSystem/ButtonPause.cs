/*
 * Toggles the shared static isPaused flag: pausing opens GUI 3, unpausing restores GUIPause's
 * PreTimeScale, and destroying the button clears the flag.
 */
using UnityEngine;

public class ButtonPause : MonoBehaviour
{
    public void OnButtonRelease()
    {
        ButtonPause.isPaused = !ButtonPause.isPaused;
        if (ButtonPause.isPaused)
        {
            GUICamera.ShowGUI(3);
        }
        else
        {
            Time.timeScale = GUIPause.instanse.PreTimeScale;
        }
    }

    private void OnDestroy()
    {
        ButtonPause.isPaused = false;
    }

    public static bool isPaused = false;
}
