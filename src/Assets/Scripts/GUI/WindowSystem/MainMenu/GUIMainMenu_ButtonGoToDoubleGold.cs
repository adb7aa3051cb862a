/*
 * Closes main-menu GUI 2 and opens the double-gold store connection.
 */
using UnityEngine;

public class ButtonGoToDoubleGold : MonoBehaviour
{
    public void OnButtonRelease()
    {
        GUIMainMenuControl.DisableGUI(2);
        DoubleGoldOpen.instance.ConnectDoubleGoldStore();
    }
}
