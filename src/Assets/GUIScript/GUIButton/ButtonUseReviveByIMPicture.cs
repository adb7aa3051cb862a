/*
 * On release, passes the paid-revive request to the linked ButtonRevivedConfirm.
 */
using UnityEngine;

public class ButtonUseReviveByIMPicture : MonoBehaviour
{
	
	public ButtonRevivedConfirm buttonRevived;
	
	public void OnButtonRelease()
	{
		buttonRevived.WaitPaidRevive();
	}
}
