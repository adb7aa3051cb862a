/*
 * Shows a double-gold button in the pause menu only when both version flags are on and the stage
 * is not First0000, and opens GUI 11 on release. PlayerData.GoldDoubleFlag chooses between the
 * open image and the closed image plus lock image.
 */
using UnityEngine;

public class ButtonPauseExtraDoubleGold : MonoBehaviour
{
    private void OnEnable()
    {
        if (VersionControl.Ver_DoubleGold && VersionControl.TurboChargingPoints)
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
            if (PlayerData.GoldDoubleFlag)
            {
                this.Extradoublegoldimgclose.SetActive(false);
                this.Extradoublegoldimgopen.SetActive(true);
                this.Extradoublegoldimglock.SetActive(false);
            }
            else
            {
                this.Extradoublegoldimgclose.SetActive(true);
                this.Extradoublegoldimgopen.SetActive(false);
                this.Extradoublegoldimglock.SetActive(true);
            }
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    public void OnButtonRelease()
    {
        GUICamera.ShowGUI(11);
    }

    /// <summary>
    /// This only moves to the open look once the flag is set and never goes back to locked, so call
    /// it after the flag changes.
    /// </summary>
    public void ChangeExtraDoubleGoldImg()
    {
        if (PlayerData.GoldDoubleFlag)
        {
            this.Extradoublegoldimgclose.SetActive(false);
            this.Extradoublegoldimgopen.SetActive(true);
            this.Extradoublegoldimglock.SetActive(false);
        }
    }

    public GameObject Extradoublegoldimgclose;
    public GameObject Extradoublegoldimgopen;
    public GameObject Extradoublegoldimglock;
}
