/*
 * Same as the pause return: on release, hides GUI panel 8.
 */
using UnityEngine;

public class ButtonReturnPausePicture : MonoBehaviour
{
    public void OnButtonRelease()
    {
        GUICamera.DisableGUI(8);
    }
}
