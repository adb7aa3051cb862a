/*
 * Opens GUI 6 on release and changes nothing else.
 */
using UnityEngine;

public class ButtonRetryCancel : MonoBehaviour
{
    public void OnButtonRelease()
    {
        GUICamera.ShowGUI(6);
    }
}
