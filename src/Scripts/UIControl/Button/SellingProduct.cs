/*
 * Store entry button. InitProduct fills the title and price from a MoneyProduct, or sets a fixed
 * product ID when the product is null. A tap buys strProductID through the MoneyStore singleton
 * when the store is open. Otherwise it shows an OK message whose callback starts an Android
 * billing availability check.
 */
using UnityEngine;

public class SellingProduct : BaseButton
{
	public string strProductID;

	public SpriteText titleText;

	public SpriteText priceText;

	public UIButton sellButton;

	public PackedSprite realMoneyIcon;

	public PackedSprite gameMoneyIcon;

	public void InitProduct(MoneyProduct _products, MoneyStore _store)
	{
		if (_products != null)
		{
			strProductID = _products.strProductID;
			// A positive count means the title holds an equipment text ID, which is shown as the
			// item name followed by " x count". int.Parse throws if that title is not numeric.
			if (_products.intCount <= 0)
			{
				titleText.Text = _products.strTitle;
			}
			else
			{
				titleText.SendMessage("Change", false, SendMessageOptions.DontRequireReceiver);
				titleText.Text = TextTable.get_EquipTextByID(int.Parse(_products.strTitle)) + " x " + _products.intCount;
			}
			priceText.Text = _products.strPrice;
			if (VersionControl.VersionType == 2)
			{
				titleText.transform.position += Vector3.right * 250f;
				gameMoneyIcon.transform.position += Vector3.right * 250f;
				priceText.gameObject.SetActive(false);
				realMoneyIcon.gameObject.SetActive(false);
			}
			if (VersionControl.VersionType == 1 && VersionControl.iapMarket != 0)
			{
				realMoneyIcon.PlayAnim(0, 1);
			}
		}
		else
		{
			strProductID = "TapJoy";
		}
	}

	public override void ProcessInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
		{
			return;
		}
		if (MoneyStore.Instance == null)
		{
			return;
		}
		if (MoneyStore.Instance.Opened)
		{
			MoneyStore.Instance.PurchaseProduct(strProductID);
			return;
		}
		MessageBox.Instance.AddMessage(TextTable.get_UITextByID(99), MessageWindowType.OK, CheckAndroidBillingAvailable, null, 2, 1);
		Debug.Log("MoneyStore.Instance.Opened == false in SellingProduct.cs");
	}

	private void CheckAndroidBillingAvailable()
	{
		IABBindingFactory.BindingClass.startCheckBillingAvailableRequest();
		Debug.Log("CheckAndroidBillingAvailable");
	}
}
