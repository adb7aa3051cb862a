/*
 * Cancelling revive does one of two things. With TurboChargingPoints it swaps the panel over to an
 * extra charging-point offer. Otherwise it confirms death and closes the revive UI.
 */
using UnityEngine;

public class ButtonCancelRevive : MonoBehaviour {
	
	public GUIHeroRevive heroRevive;
	
	public void OnButtonRelease()
	{
		if(VersionControl.TurboChargingPoints)
		{
			gameObject.SetActive(false);
			heroRevive.buttonUserevive.gameObject.SetActive(false);
			
			heroRevive.buttonExtraCPuse.gameObject.SetActive(true);
			heroRevive.buttonExtraCPcancel.gameObject.SetActive(true);
			
			heroRevive.HeroReviveString[2].gameObject.SetActive(false);
			heroRevive.HeroReviveString[8].gameObject.SetActive(true);
			// SetProcess picks which offer is shown, then sets its picture and text.
			heroRevive.buttonExtraCPuse.SetProcess();
		}
		else
		{
			GUIHeroRevive.control.NecessarilyDeath(true);
			Time.timeScale = GUIHeroRevive.ReviveTimeScale;
			GUICamera.DisableGUI(GUICamera.Heroine_ReviveUI);
			GUIHeroRevive.control = null;
		}
	}
	
}
