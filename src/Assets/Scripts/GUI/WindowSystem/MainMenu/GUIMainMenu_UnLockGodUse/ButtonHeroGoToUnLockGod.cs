/*
 * Hides the GUIHeroUnLockGod window, resets the camera depth to 0, then opens the unlock store for
 * the skill scene.
 */
using UnityEngine;

public class ButtonHeroGoToUnLockGod : MonoBehaviour
{
    public void OnButtonRelease()
    {
        GUICameraMainMenu.getGuiCamera().depth = 0f;
        GUIHeroUnLockGod.instance.gameObject.SetActive(false);
        ButtonUnLockGodMode.instance.ConnectUnLockGodModeStore_SkillScene();
    }
}
