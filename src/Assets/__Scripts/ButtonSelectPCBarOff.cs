/*
 * On release, closes the character-select bar with GUISelectPC.PopDown.
 */
using UnityEngine;

public class ButtonSelectPCBarOff : MonoBehaviour
{

    public void OnButtonRelease()
    {
        GUISelectPC.PopDown();
    }
}
