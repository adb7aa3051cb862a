/*
 * Props slots backed by MenuDataCenter.PropsSlot. Awake points each slot's drop board at this
 * manager, and UpdateSlot stores the data center and redraws every slot. Drops and removals write
 * into that array. UpdateSlot must run before any drop or removal, and again after OnDisable
 * clears the reference.
 */
using UnityEngine;

public class PropsSlotManager : ItemSlotManager {

	private MenuDataCenter dataCenter;
	
	#region #Unity_method
	protected override void OnDisable() 
	{
		base.OnDisable();
		dataCenter = null;
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		for(int i = 0; i < itemIcons.Length; i++)
		{
			itemIcons[i].GetComponentInChildren<ItemSlotDropBoard>().slotManager = this;
		}
	}
	#endregion
	
	public override void DropItemToSlot(ItemIcon props,int slotIndex)
	{
		if(props.itemState == ItemIcon.ItemState.inBag)
		{
			// A bag prop dropped on a filled slot raises changeItemWithBagEvent, and one dropped
			// on an empty slot raises dropItemEvent. The ItemData captured before the swap event
			// fires is the value stored.
			if(dataCenter.PropsSlot[slotIndex] != null)
			{
				IItemData itemData = props.ItemData;
				if(changeItemWithBagEvent != null)
				{
					changeItemWithBagEvent(props,itemIcons[slotIndex]);
				}
				
				dataCenter.PropsSlot[slotIndex] = itemData;
			}
			else
			{
				dataCenter.PropsSlot[slotIndex] = props.ItemData;
				
				if(dropItemEvent != null)
				{
					dropItemEvent(props,itemIcons[slotIndex]);
				}
			}
		}
		else
		{
			// Any source other than the bag is written and redrawn directly, with no event.
			dataCenter.PropsSlot[slotIndex] = props.ItemData;
			
			itemIcons[slotIndex].ChangeItem(props.ItemData);
		}
	}
	
	public override void RemoveItemInSlot(int slotIndex)
	{
		base.RemoveItemInSlot(slotIndex);	
		dataCenter.PropsSlot[slotIndex] = null; 
	}
	
	public void UpdateSlot(MenuDataCenter _dataCenter)
	{
		dataCenter = _dataCenter;
		
		for(int i = 0; i < itemIcons.Length; i++)
		{
			itemIcons[i].ChangeItem(dataCenter.PropsSlot[i]);
		}
	}
}
