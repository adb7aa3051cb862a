/*
 * Forwards the first touch to main-menu buttons. Each frame it raycasts from the main-menu GUI
 * camera and, if the hit collider carries a ButtonTriggerMainMenu, calls ButtonPress on
 * touch-down, ButtonHold while held, and ButtonRelease on touch-up.
 */
using UnityEngine;

public class FingerControlMainMenu : MonoBehaviour
{
	private const int MultiTouch = 1;
								
	private ButtonTriggerMainMenu buttonTriggerMainMenu;

	void Update()
	{
		Ray ray;

		for (int i = 0; i < InputController.getTouchCount(STATE.MAIN); i++) {
			if (i >= MultiTouch) {
				break;
			}
			ray = GUICameraMainMenu.getGuiCamera().ScreenPointToRay(InputController.getPosition(i));
			buttonTriggerMainMenu = null;
			RaycastHit hit;
			// No mask or distance is given, so the nearest collider of any kind blocks any button
			// behind it.
			if (Physics.Raycast(ray, out hit))
			{
				if (InputController.getTouchDown(i))
				{
					buttonTriggerMainMenu = hit.collider.GetComponent<ButtonTriggerMainMenu> ();
					if (buttonTriggerMainMenu != null) {
						buttonTriggerMainMenu.ButtonPress ();
					}
				}
				else if (InputController.getTouch(i))
				{
					buttonTriggerMainMenu = hit.collider.GetComponent<ButtonTriggerMainMenu> ();
					if (buttonTriggerMainMenu != null) {
						buttonTriggerMainMenu.ButtonHold();
					}
				}
				else if (InputController.getTouchUp(i))
				{
					buttonTriggerMainMenu = hit.collider.GetComponent<ButtonTriggerMainMenu> ();
					if (buttonTriggerMainMenu != null) {
						buttonTriggerMainMenu.ButtonRelease();
					}
				}
			}
		}
	}	
}
