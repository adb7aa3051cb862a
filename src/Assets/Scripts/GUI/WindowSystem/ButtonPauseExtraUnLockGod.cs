/*
 * Shows an unlock-god-mode button in the pause menu only when both version flags are on and the
 * stage is not First0000, and opens GUI 12 on release. PlayerData.UnLockGodModeFlag chooses
 * between the open image and the closed image plus lock image.
 */
using UnityEngine;

public class ButtonPauseExtraUnLockGod : MonoBehaviour
{
    private void OnEnable()
    {
        if (VersionControl.Ver_UnlockGodMode && VersionControl.TurboChargingPoints)
        {
            if (LevelLoader._instance.stageName.Equals("First0000"))
            {
                base.gameObject.SetActive(false);
            }
            else
            {
                base.gameObject.SetActive(true);
            }
            // The images are set even when the button was just hidden for First0000.
            if (PlayerData.UnLockGodModeFlag)
            {
                this.Extraunlockgodimgclose.SetActive(false);
                this.Extraunlockgodimgopen.SetActive(true);
                this.Extraunlockgodimglock.SetActive(false);
            }
            else
            {
                this.Extraunlockgodimgclose.SetActive(true);
                this.Extraunlockgodimgopen.SetActive(false);
                this.Extraunlockgodimglock.SetActive(true);
            }
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    public void OnButtonRelease()
    {
        GUICamera.ShowGUI(12);
    }

    /// <summary>
    /// This only moves to the open look once the flag is set and never goes back to locked, so call
    /// it after the flag changes.
    /// </summary>
    public void ChangeExtraunlockgodImg()
    {
        if (PlayerData.UnLockGodModeFlag)
        {
            this.Extraunlockgodimgclose.SetActive(false);
            this.Extraunlockgodimgopen.SetActive(true);
            this.Extraunlockgodimglock.SetActive(false);
        }
    }

    public GameObject Extraunlockgodimgclose;
    public GameObject Extraunlockgodimgopen;
    public GameObject Extraunlockgodimglock;
}
