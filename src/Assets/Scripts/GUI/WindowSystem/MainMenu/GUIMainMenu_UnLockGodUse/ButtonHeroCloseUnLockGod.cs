/*
 * Resets the main-menu GUI camera depth to 0 and hides the GUIHeroUnLockGod window.
 */
using UnityEngine;

public class ButtonHeroCloseUnLockGod : MonoBehaviour
{
    public void OnButtonRelease()
    {
        GUICameraMainMenu.getGuiCamera().depth = 0f;
        GUIHeroUnLockGod.instance.gameObject.SetActive(false);
    }
}
