/*
 * On release, passes the paid-revive request to the linked ButtonRevivedConfirm.
 */
using UnityEngine;

public class ButtonUseReviveByIM : MonoBehaviour
{
	
	public ButtonRevivedConfirm buttonRevived;
	
	public void OnButtonRelease()
	{
		buttonRevived.WaitPaidRevive();
	}
}
