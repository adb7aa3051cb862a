/*
 * Button on the revive panel for the case where a paid revival fails. It can reshow the failure
 * text, and on release it forces the character's death and closes the panel.
 */
using UnityEngine;

public class ButtonReviveFailure : MonoBehaviour
{
    public static ButtonReviveFailure instance;
	public GUIHeroRevive heroRevive;
	
    void OnEnable()
    {
        // The static points at whichever instance was enabled last.
        instance=this;
    }
    
    public void RevivePaidFailure()
    {
        gameObject.SetActive(true);
        heroRevive.HeroReviveString[(int)ChaData.StringType.Continue].gameObject.SetActive(true);
        heroRevive.HeroReviveString[(int)ChaData.StringType.ItemMallFailure].gameObject.SetActive(false);
        heroRevive.HeroReviveString[(int)ChaData.StringType.LackCoupon].gameObject.SetActive(true);
    }

    public void OnButtonRelease()
    {
        RevivePaidUICloseAndCharDead();
    }

    public void RevivePaidUICloseAndCharDead()
    {		
        // Uses GUIHeroRevive.control before nulling it, so this order must hold.
        GUIHeroRevive.control.NecessarilyDeath(true);
        Time.timeScale = GUIHeroRevive.ReviveTimeScale;
        GUICamera.DisableGUI((int)GUINumber.HeroRevive);
        GUIHeroRevive.control = null;
    }
}
