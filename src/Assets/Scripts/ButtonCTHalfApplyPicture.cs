/*
 * Apply button for halving skill cold time. It does nothing once StateControl.UseColdTimeHalf is
 * already set.
 */
using UnityEngine;

public class ButtonCTHalfApplyPicture : MonoBehaviour {

	public ButtonConfirmForCDTime buttonCDTime;
	public ButtonCoinNoEnough buttonCoinNoEnough;
	
	public void OnButtonRelease()
	{
		if(!StateControl.UseColdTimeHalf){
			if(VersionControl.ShowTordaVexVersion)
			{
				// Exactly 2500 coins is enough. The confirm button deducts the 2500 later.
				if( PlayerData.money >= 2500)
				{
					buttonCDTime.showActive();
				}
				else
					buttonCoinNoEnough.CoinNoEnough();
				
			}
			else
				buttonCDTime.WaitPaidHalfCDTime();}
	}
	
}
