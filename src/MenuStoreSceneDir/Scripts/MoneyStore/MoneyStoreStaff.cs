/*
 * Builds the store's scroll list from a MoneyProduct array. OnSell creates one row per product and
 * initialises each row's SellingProduct with its product and the store. It keeps those components
 * so that ClearOldProducts can destroy them and empty the list. Each frame, Update shows or hides
 * the two scroll arrows by checking whether the first and last rows are active.
 */
using UnityEngine;
using Mem.Ex;

public class MoneyStoreStaff : MonoBehaviour
{
    public UIListItemContainer sellingTapJoyPrefab, sellingProductPrefab,sellingItemProductPrefab;

    SellingProduct[] sellingProducts;
	
	public UIScrollList uiScrollList;
    public GameObject[] Arrow = new GameObject[2];

    /// <summary>
    /// Static, so the chosen page outlives this component, and MoneyStoreMenuManager reads it to
    /// pick the product set.
    /// </summary>
    public static bool isMoneyPage = true;

    void Update()
    {
        
        if (uiScrollList.Count > 0)
        {
            // Arrow[0] is shown only while the first row is inactive in the hierarchy, and
            // Arrow[1] follows the last row the same way.
            if (uiScrollList.GetItem(0).gameObject.activeInHierarchy)
                Arrow[0].SetActive(false);
            else
                Arrow[0].SetActive(true);

            if (uiScrollList.GetItem(uiScrollList.Count - 1).gameObject.activeInHierarchy)
                Arrow[1].SetActive(false);
            else
                Arrow[1].SetActive(true);
        }

    }

    void OnDestroy()
    {
        if (sellingProducts != null)
        {
            for (int i = 0; i < sellingProducts.Length; ++i)
                sellingProducts[i] = null;
            sellingProducts = null;
        }

        if(uiScrollList!=null)
            uiScrollList = null;
    }

    public void OnSell(MoneyProduct[] _products, MoneyStore store)
    {
        if (_products == null)
        {
            Debug.Log("_products == null in MoneyStoreStaff");
            return;
        }

        sellingProducts = new SellingProduct[_products.Length];
        UIListItemContainer item;

        if (VersionControl.UseMuneris)
        {
            // This extra leading row gets a null product and is not kept in sellingProducts, so
            // only ClearList removes it.
            item = Instantiate(sellingTapJoyPrefab, Vector3.zero, Quaternion.identity) as UIListItemContainer;
            item.GetComponentInChildren<SellingProduct>().InitProduct(null, store);
            uiScrollList.AddItem(item);
        }

        for (int i = 0; i < _products.Length; ++i)
        {
            // Products with intCount 0 or less use sellingProductPrefab, and an intCount of 3
            // would use sellingItemProductPrefab.
            if (_products[i].intCount <= 0)
                item = Instantiate(sellingProductPrefab, Vector3.zero, Quaternion.identity) as UIListItemContainer;
            else
                item = Instantiate(sellingItemProductPrefab, Vector3.zero, Quaternion.identity) as UIListItemContainer;
            sellingProducts[i] = item.GetComponentInChildren<SellingProduct>();
            sellingProducts[i].InitProduct(_products[i], store);
            uiScrollList.AddItem(item);
        }
    }

    public void ClearOldProducts()
    {
        if (sellingProducts == null) return;
        foreach (SellingProduct _product in sellingProducts)
        {
            Destroy(_product.gameObject);
        }
        uiScrollList.ClearList(true);
        // Nulling the array makes a second call return early.
        sellingProducts = null;
    }
}
