/*
 * Confirm button on the hero revive panel. showActive shows the continue prompt. WaitPaidRevive
 * hides the cost texts and buttons, shows the item-mall failure text, adapts the picture layout
 * and opens a purchase through FeedBackReceiver. Release revives through the item mall and closes
 * the panel.
 */
using UnityEngine;

public class ButtonRevivedConfirm : MonoBehaviour
{
    public GUIHeroRevive heroRevive;
    /// <summary>
    /// Reassigned in OnEnable, so it holds the most recently enabled instance.
    /// </summary>
    public static ButtonRevivedConfirm instance=null;
   
    void OnEnable()
    {
        instance=this;
    }
    
    public void showActive()
    {
        gameObject.SetActive(true);
        heroRevive.HeroReviveString[(int)ChaData.StringType.Continue].gameObject.SetActive(true);
        heroRevive.HeroReviveString[(int)ChaData.StringType.BornPoint].gameObject.SetActive(true);
        heroRevive.HeroReviveString[(int)ChaData.StringType.ItemMallFailure].gameObject.SetActive(false);
    }

    public void WaitPaidRevive()
    {
        // Hides this button and the use and cancel buttons before the purchase call at the end.
        gameObject.SetActive(false);
        heroRevive.buttonUserevive.gameObject.SetActive(false);
        heroRevive.buttonCancel.gameObject.SetActive(false);

        heroRevive.HeroReviveString[(int)ChaData.StringType.Continue].gameObject.SetActive(false);
        heroRevive.HeroReviveString[(int)ChaData.StringType.CostString].gameObject.SetActive(false);
        heroRevive.HeroReviveString[(int)ChaData.StringType.CostString2].gameObject.SetActive(false);
        heroRevive.HeroReviveString[(int)ChaData.StringType.BornPoint].gameObject.SetActive(false);
        heroRevive.HeroReviveString[(int)ChaData.StringType.BuyContinueToConnect].gameObject.SetActive(false);
        heroRevive.HeroReviveString[(int)ChaData.StringType.ItemMallFailure].gameObject.SetActive(true);
        // The picture layout also hides its own close and revive buttons and the coupon text, and
        // stretches the background to 10 by 6.4 on x and z.
        if (VersionControl.UsePictureVer)
        {
            heroRevive.ChargingPointsPicture.SetActive(false);
            heroRevive.buttonNewClose.gameObject.SetActive(false);
            heroRevive.buttonUserevivepicture.gameObject.SetActive(false);

            heroRevive.HeroReviveString[(int)ChaData.StringType.BuyContinueToConnect_Picture].gameObject.SetActive(true);
            heroRevive.HeroReviveString[(int)ChaData.StringType.Coupon].gameObject.SetActive(false);

            heroRevive.HeroReviveBack.transform.localScale =new Vector3(10.0f,1,6.4f);
        }
        else
        {
            heroRevive.buttonUserevive.gameObject.SetActive(false);
        }
        FeedBackReceiver.instance.PurchaseMoneyPoint(1, false);
   }

    public void OnButtonRelease()
    {
        GUIHeroRevive.control.UseItemMallToRevive();
        // Restores the time scale GUIHeroRevive stored, then closes the panel and drops the static
        // control after its last use.
        Time.timeScale = GUIHeroRevive.ReviveTimeScale;
        GUICamera.DisableGUI((int)GUINumber.HeroRevive);
        GUIHeroRevive.control = null;
    }
}
