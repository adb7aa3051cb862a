/*
 * With TurboChargingPoints on, the close button hides itself and both revive buttons and calls
 * SetProcess on the ECP picture. Otherwise it forces the hero's death, restores the saved revive
 * time scale, closes GUI 9 and clears GUIHeroRevive.control.
 */
using UnityEngine;

public class ButtonNewCloseHeroRevive : MonoBehaviour
{
    public void OnButtonRelease()
    {
        if (VersionControl.TurboChargingPoints)
        {
            base.gameObject.SetActive(false);
            this.heroRevive.buttonUserevive.gameObject.SetActive(false);
            this.heroRevive.buttonUserevivepicture.gameObject.SetActive(false);
            this.heroRevive.buttonECPusePicture.SetProcess();
        }
        else
        {
            GUIHeroRevive.control.NecessarilyDeath(true);
            Time.timeScale = GUIHeroRevive.ReviveTimeScale;
            GUICamera.DisableGUI(9);
            GUIHeroRevive.control = null;
        }
    }

    public GUIHeroRevive heroRevive;
}
