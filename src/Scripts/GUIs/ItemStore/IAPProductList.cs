/*
 * Serializable purchase product records, held as an array on a component beside a market
 * reference.
 */
using UnityEngine;

[System.Serializable]
public class MoneyProduct
{
	public string strProductID;
	public string strTitle;
	public string strPrice;
	public int intMoney;
	public int intCount;
}

public class IAPProductList : MonoBehaviour {
	public IAPMarket iapMarket;
	public MoneyProduct[] products = new MoneyProduct[1];
}
