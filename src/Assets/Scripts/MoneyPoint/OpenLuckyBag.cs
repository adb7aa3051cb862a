/*
 * Button shown only when Ver_BuyLuckyBag is set. A release clears MoneyStoreStaff.isMoneyPage and
 * loads the money menu.
 */
using UnityEngine;
public class OpenLuckyBag : MonoBehaviour{
	
	void Start ()
	{
		if(VersionControl.Ver_BuyLuckyBag){
			this.gameObject.SetActive(true);
		}else{
			this.gameObject.SetActive(false);
		}
	}
	
	public void OnRelease(){
		MoneyStoreStaff.isMoneyPage=false;
		LevelLoader.instance.Load_MoneyMenu();
	}
}
