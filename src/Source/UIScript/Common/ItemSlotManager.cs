/*
 * Slot row built on ItemIconManager's itemIcons array, addressed by slot index. The base drop only
 * raises dropItemEvent without changing the slot. Both delegates are cleared in OnDisable, so
 * listeners must subscribe again after the object is re-enabled.
 */
using UnityEngine;

public class ItemSlotManager : ItemIconManager {

	public delegate void DropItemDelegate(ItemIcon itemIconInBag,ItemIcon ItemIconInSlot);
	public delegate void ChangeItemWithBagDelegate(ItemIcon itemIconInBag,ItemIcon ItemIconInSlot);

	public DropItemDelegate dropItemEvent;
	public ChangeItemWithBagDelegate changeItemWithBagEvent;
	
	#region #Unity_method
	protected virtual void OnDisable() 
	{
		dropItemEvent = null;
		changeItemWithBagEvent = null;
	}
	#endregion
	
	public virtual void DropItemToSlot(ItemIcon itemIcon,int slotIndex)
	{
		if(dropItemEvent != null)
		{
			dropItemEvent(itemIcon,itemIcons[slotIndex]);
		}
	}
	
	public virtual void RemoveItemInSlot(int slotIndex)
	{
		itemIcons[slotIndex].ChangeToEmpty();
	}

	public IItemData Get_SlotData(int slotIndex)
	{
		return itemIcons[slotIndex].ItemData;
	}
}
