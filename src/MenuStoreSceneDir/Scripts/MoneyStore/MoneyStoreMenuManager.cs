/*
 * Fills the store's product list or disables the menu switch button, depending on
 * VersionControl.Ver_BuyGoldSwitch. When the switch is on, the products go to staff, and the
 * static MoneyStoreStaff.isMoneyPage picks between TotalProducts and ItemProducts. When it is off,
 * the switch button is blanked and can no longer be tapped.
 */
using UnityEngine;

public class MoneyStoreMenuManager : MenuManager
{

    #region implement virtual function
		protected override void InitailzeCustomData()
		{
            if (VersionControl.Ver_BuyGoldSwitch)
            {
                if (MoneyStoreStaff.isMoneyPage)
                    staff.OnSell(menuDataCenter.moneyStore.TotalProducts, menuDataCenter.moneyStore);
                else
                    staff.OnSell(menuDataCenter.moneyStore.ItemProducts, menuDataCenter.moneyStore);

                // Adds 0.3 to the loading bar only when a LevelLoader exists.
                if (LevelLoader.instance != null)
                    LevelLoader.instance.LoadingValue += 0.3f;
            }
            else
            {
                // With the feature off, the label is cleared and the collider disabled, which
                // takes away the button's text and its input.
                SpriteText text = menuChangeButton.GetComponentInChildren<SpriteText>();
                if (text != null)
                {
                    text.Text = string.Empty;
                }

                BoxCollider col = menuChangeButton.GetComponentInChildren<BoxCollider>();
                if (col != null)
                {
                    col.enabled = false;
                }
            }
		}
    #endregion

    /// <summary>
    /// Must be assigned before InitailzeCustomData runs while Ver_BuyGoldSwitch is on, or the
    /// OnSell call throws.
    /// </summary>
    public MoneyStoreStaff staff;
}
