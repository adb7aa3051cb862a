/*
 * Shows a buy-gold button in the pause menu when TurboChargingPoints is on and the stage is not
 * First0000, and opens GUI 10 on release; while the flag is on, its three images are set to the
 * open look.
 */
using UnityEngine;

public class ButtonPauseExtraBuyGold : MonoBehaviour
{
    private void OnEnable()
    {
        if (VersionControl.TurboChargingPoints)
        {
            // The button hides on First0000, but the images below are still set.
            if (LevelLoader._instance.stageName.Equals("First0000"))
            {
                base.gameObject.SetActive(false);
            }
            else
            {
                base.gameObject.SetActive(true);
            }
            this.Extrabuygoldimgclose.SetActive(false);
            this.Extrabuygoldimgopen.SetActive(true);
            this.Extrabuygoldimglock.SetActive(false);
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    public void OnButtonRelease()
    {
        GUICamera.ShowGUI(10);
    }

    public void ChangeExtraBuyGoldImg()
    {
        this.Extrabuygoldimgclose.SetActive(false);
        this.Extrabuygoldimgopen.SetActive(true);
        this.Extrabuygoldimglock.SetActive(false);
    }

    public GameObject Extrabuygoldimgclose;
    public GameObject Extrabuygoldimgopen;
    public GameObject Extrabuygoldimglock;
}
