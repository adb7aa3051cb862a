/*
 * Declining the picture offer forces death, restores the time scale, closes the revive UI and
 * clears GUIHeroRevive.control.
 */
using UnityEngine;

public class ButtonECPcancelPicture : MonoBehaviour {
	
	public void OnButtonRelease()
	{
		GUIHeroRevive.control.NecessarilyDeath(true);
		Time.timeScale = GUIHeroRevive.ReviveTimeScale;
		GUICamera.DisableGUI(GUICamera.Heroine_ReviveUI);
		GUIHeroRevive.control = null;
	}
	
}
