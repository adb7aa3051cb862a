/*
 * A tab button that switches the store from its money page to its item page through the static
 * MoneyStoreStaff.isMoneyPage flag. Start hides it unless a version flag allows it, and draws it
 * active or dimmed to match the current page. OnRelease switches pages, refills the staff's
 * listing and dims the sibling money tab.
 */
using UnityEngine;

public class ChangeToItemStore : MonoBehaviour {
	public ChangeToMoneyStore MoneyStoreButtom;
	public GameObject ActiveTex;
	public GameObject DisTex;
	public MoneyStoreStaff staff;

	// Use this for initialization
	void Start () {
		if(VersionControl.Ver_BuyLuckyBag){
			gameObject.SetActive(true);
			if(!MoneyStoreStaff.isMoneyPage){
				ActiveTex.SetActive(true);
				DisTex.SetActive(false);
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,10);
			}else{
				ActiveTex.SetActive(false);
				DisTex.SetActive(true);
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,20);
			}
		}else{
			gameObject.SetActive(false);
		}
		
	}
	
	public void OnRelease()
	{
		// Acts only while the money page is showing, so pressing the tab that is already active
		// does nothing.
		if(MoneyStoreStaff.isMoneyPage == true){
			MoneyStoreStaff.isMoneyPage = false;
			ActiveTex.SetActive(true);
			DisTex.SetActive(false);
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,10);
			
			staff.ClearOldProducts();
			staff.OnSell(MenuDataCenter.instance.moneyStore.ItemProducts,MenuDataCenter.instance.moneyStore);
			MoneyStoreButtom.SetDis();
		}
	}
	
	public void SetDis()
	{
		ActiveTex.SetActive(false);
		DisTex.SetActive(true);
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,20);
	}
}
