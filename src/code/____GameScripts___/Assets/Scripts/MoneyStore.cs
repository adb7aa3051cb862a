/*
 * Runs the in-app purchase store as a scene singleton. Awake registers for billing support, picks
 * the child IAPProductList whose market matches VersionControl.iapMarket, and builds a
 * comma-joined ID string. A purchase starts in PurchaseProduct, which saves the product ID, locks
 * input and calls requestProductData. RequestProductSuccessedEvent then calls purchaseProduct, and
 * PurchaseSuccessfulEvent hands out money or equipment through GiveProductToPlayer. The failure,
 * cancel and request-failed handlers show a message and unlock input.
 */
using UnityEngine;
using System;
	
public class MoneyStore : MonoBehaviour
{	
	public  GameObject 	    iapProductsParent;
	public  IAPProductList	mIAPProductList; 
	public  GameObject 	    iapProductsItemParent;
	public  IAPProductList	mIAPProductItemList; 
		
	/// <summary>
	/// Set in Awake to the latest instance; stays null until some MoneyStore has woken.
	/// </summary>
	private static MoneyStore _instance = null;
	public static MoneyStore Instance
	{
	    get{
		    return _instance;
	    }
	}
		    
	/// <summary>
	/// Looks the list up lazily on first read and returns null when no child list matches the
	/// current market.
	/// </summary>
	public MoneyProduct[] TotalProducts
	{
		get{
			if(mIAPProductList == null)
				GetIAPProductList();
			
			if(mIAPProductList != null)
			    return mIAPProductList.products;
		    else
				return null;
		}
	}
	
	public MoneyProduct[] ItemProducts
	{
		get{
			if(mIAPProductItemList == null)
				GetIAPProductListItem();
			
			if(mIAPProductItemList != null)
			    return mIAPProductItemList.products;
		    else
				return null;
		}
	}
	
	private bool booRequestedProducts = false;
	public bool RequestedProducts{
		get{return booRequestedProducts;}
		set{booRequestedProducts = value;}
	}
	
	/// <summary>
	/// Static, so the billing-support answer is shared by every instance; both
	/// BillingSupportedEvent and RequestProductSuccessedEvent write it.
	/// </summary>
	private static bool booOpened = false;
	public bool Opened{
		get{return booOpened;}
	}
 
	/// <summary>
	/// The product being bought; GiveProductToPlayer uses it on success, so a second
	/// PurchaseProduct call before then replaces it.
	/// </summary>
	private string strCurProductID = string.Empty;
	private string productsIDs = string.Empty;
	public string ProductsID{
		get{return productsIDs;}
	}
		    
    void Awake()
	{
		_instance = this;
		// Removing before adding keeps the static handler from being registered twice when Awake
		// runs again.
		IABBindingFactory.BindingClass.billingSupportedEvent -= BillingSupportedEvent;
		IABBindingFactory.BindingClass.billingSupportedEvent += BillingSupportedEvent;
		GetIAPProductList();
	    Build_TotalProductIDList();
	}
		
	void GetIAPProductList()
	{
		// Only the first child list whose market matches is kept; if none match, the field stays
		// null.
		IAPProductList[] temp = iapProductsParent.GetComponentsInChildren<IAPProductList>();
 	    for(int i = 0;i < temp.Length;i++)
		{	
		    if(temp[i].iapMarket == VersionControl.iapMarket)
			{
			    Debug.Log("get products from " + temp[i].iapMarket);
				mIAPProductList = temp[i];
    		    break;
			}
		}
	}
	
	public void Build_TotalProductIDList()
	{
	    if(TotalProducts == null || TotalProducts.Length == 0)
		{
		    Debug.LogWarning("TotalProducts == null || TotalProducts.Length == 0 in " + gameObject.name);
		    return;
		}
	   
	    // Joins the IDs in array order, so products "a", "b" and "c" give "a,b,c".
	    productsIDs = string.Empty;
	    if(TotalProducts.Length > 0)
		{
		    productsIDs = TotalProducts[0].strProductID;
		    for(int i = 1;i < TotalProducts.Length;i ++)
			    productsIDs = productsIDs + "," + TotalProducts[i].strProductID;
		}
	}
	
	public void PurchaseProduct(string strProductID)
	{
		strCurProductID = strProductID;
	    
		//For muneris
		if(VersionControl.UseMuneris && strProductID.Equals("TapJoy"))
	    {
			Muneris.AppEvent.AppEvents.Report("offers");
			return;
		}
		
		FeedBackReceiver.Ver_MoneyPointNow = -1;
		
	    // Input stays locked until one of the result handlers sets StopAllInput back to false.
	    BaseButton.StopAllInput = true;
	    MessageBox.Instance.AddMessage(TextTable.get_UITextByID(106),
	                                   MessageWindowType.OnlyInfo,
									   null,
									   null);
		IABBindingFactory.BindingClass.requestProductData(strProductID);
	
	    Debug.Log(strCurProductID + " in MoneyStore");
	}	
		
	public void GiveProductToPlayer(string productID)
	{
		MoneyProduct product = null;

				// Money products are searched first. A match adds intMoney, saves player data,
				// plays a sound and returns, so item products are not checked for that ID.
				for(int j = 0;j < TotalProducts.Length;j++)
				{  
					product = TotalProducts[j];
			  		if(product.strProductID == productID)
			  		{
				        //For muneris
						if(VersionControl.UseMuneris)
						{
							Muneris.AppEvent.AppEvents.Report("PURCHASE_ITEM_" + PlayerData.IntToString(j, 2));
						}
									
				   		PlayerData.money += product.intMoney;
						PlayerData.SavePlayerData();		
					
					    //Sound
					    if(MenuSoundManager.instance != null)
					        MenuSoundManager.instance.PlayMenuSound(MenuSoundType.moneyChanged);
					    return;
					}
				}

				// For an item product, every equipment whose NameID text equals the product's
				// strTitle gets intCount copies added to the bag. An ID found in neither list
				// gives nothing.
				for(int j = 0;j < ItemProducts.Length;j++)
				{
					product = ItemProducts[j];
					if(product.strProductID == productID)
					{
						foreach(Equipment equip in EquipmentTable.data.Values)
							if(equip.NameID.ToString() == product.strTitle)
							{
								for(int k = 0;k < product.intCount;k++)
									MenuDataCenter.instance.playerItemBag.add_ItemToBag(equip);
								AchievementManager.AddEquipCheck(equip.ItemID);
							}
						MenuDataCenter.instance.SaveAllDataToXML();
						return;
					}
				}
	}
		
	/// <summary>
	/// Maps a fixed set of USD price strings to yen strings, so "9.99" gives "850"; any other text,
	/// such as "9.990", gives "ERROR".
	/// </summary>
	public string USDtoJPN(string usd)
	{
		switch(usd)
		{
		    case "0.99":
	            return "85";
		    case "2.99":
	            return "250";
		    case "5.99":
	            return "500";
		    case "9.99":
	            return "850";
		    case "14.99":
	            return "1300";
		    case "19.99":
	            return "1700";	
		    case "49.99":
	            return "4300";	
		    case "99.99":
	            return "8500";
		    default:
	            return "ERROR";
		}
	}

	//IAB Receiver
	public static void BillingSupportedEvent(bool isSupported)
	{
	    booOpened = isSupported;
	}
	
	public void PurchaseSuccessfulEvent()
	{
		GiveProductToPlayer(strCurProductID);
				
		//Player can use multiple times
		if(VersionControl.UseMuneris)
		   strCurProductID = string.Empty;
		
		//Give Money to player
		if(MenuDataCenter.instance != null)
		   MenuDataCenter.instance.Money = PlayerData.money;
						
		if(MessageBox.Instance != null)
		{
		    MessageBox.Instance.AddMessage(TextTable.get_UITextByID(26),
		                                   MessageWindowType.OK,
									       null,
									       null);
		    MessageBox.Instance.RemoveCurrentContent();
	    }
	    
	    BaseButton.StopAllInput = false;
		Debug.Log("PurchaseSuccessfulEvent in MoneyStore");
	}
		
	public void PurchaseFailedEvent()
	{
	    if(MessageBox.Instance != null)
	    {
	        // The message is skipped for the Muneris market, but the current content is still
	        // removed and input unlocked.
	        if(VersionControl.iapMarket != IAPMarket.Muneris)
	            MessageBox.Instance.AddMessage(TextTable.get_UITextByID(105),
		                                       MessageWindowType.OK,
									           null,
									           null);
		    MessageBox.Instance.RemoveCurrentContent();
		}
	    
		BaseButton.StopAllInput = false;
		Debug.Log("PurchaseFailedEvent in MoneyStore");
	}
	
	public void PurchaseCanceledEvent()
	{
	    if(MessageBox.Instance != null)
	    {
	        if(!VersionControl.UseMuneris)
	            MessageBox.Instance.AddMessage(TextTable.get_UITextByID(105),
		                                       MessageWindowType.OK,
									           null,
									           null);
		    MessageBox.Instance.RemoveCurrentContent();
		}
	    
		BaseButton.StopAllInput = false;
		Debug.Log("PurchaseFailedEvent in MoneyStore");
	}

	
	public void RequestProductFailedEvent()
	{
	    if(MessageBox.Instance != null)
		{
		    MessageBox.Instance.AddMessage(TextTable.get_UITextByID(99),
		                                   MessageWindowType.OK,
									       null,
									       null);
		    MessageBox.Instance.RemoveCurrentContent();
	    }
	    
	    BaseButton.StopAllInput = false;
		Debug.Log("RequestProductFailedEvent in MoneyStore");
	}
		
	public void RequestProductSuccessedEvent()
	{
	    // When the open flag is false, this call only sets it to true and returns, so no purchase
	    // starts on that call.
	    if(!booOpened)
		{
		   booOpened = true;
		   return;
		}
		   
		IABBindingFactory.BindingClass.purchaseProduct(strCurProductID);	
	    Debug.Log("RequestProductSuccessedEvent in MoneyStore");
	}
	
	//Item
	void GetIAPProductListItem()
	{
		IAPProductList[] temp = iapProductsItemParent.GetComponentsInChildren<IAPProductList>();
 	    for(int i = 0;i < temp.Length;i++)
		{	
		    if(temp[i].iapMarket == VersionControl.iapMarket)
			{
			    Debug.Log("get products Item from " + temp[i].iapMarket);
				mIAPProductItemList = temp[i];
    		    break;
			}
		}
	}
	
	public void Build_TotalProductIDItemList()
	{
	    if(ItemProducts == null || ItemProducts.Length == 0)
		{
		    Debug.LogWarning("ItemProducts == null || ItemProducts.Length == 0 in " + gameObject.name);
		    return;
		}
		
	    // Writes the same productsIDs field as Build_TotalProductIDList, so whichever runs last
	    // decides what ProductsID returns.
	    productsIDs = string.Empty;
	    if(ItemProducts.Length > 0)
		{
		    productsIDs = ItemProducts[0].strProductID;
		    for(int i = 1;i < ItemProducts.Length;i ++)
			    productsIDs = productsIDs + "," + ItemProducts[i].strProductID;
		}
	}
	
	public void GetOfferWallMoney(int getmoney)
	{
	    // Adds the amount straight to the balance and saves, without touching the current product
	    // ID or the input lock.
	    PlayerData.money += getmoney;
						
		//Give Money to player
		if(MenuDataCenter.instance != null)
		   MenuDataCenter.instance.Money = PlayerData.money;
	
		PlayerData.SavePlayerData();
		
		//Msg
		MessageBox.Instance.AddMessage(TextTable.get_UITextByID(258),
		                               MessageWindowType.OK,
									   null,
									   null);
	}
}
