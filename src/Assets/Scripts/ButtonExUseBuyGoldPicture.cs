/*
 * Picture-layout use button; starts the same buy gold purchase through WaitBuyMessage.
 */
using UnityEngine;

public class ButtonExUseBuyGoldPicture : MonoBehaviour {

	public ButtonExConfirmBuyGold exconfirmbuygold;
	
	public void OnButtonRelease()
	{
		exconfirmbuygold.WaitBuyMessage();
	}
}
