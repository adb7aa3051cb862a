/*
 * An inventory slot button that holds one item's data and shows its icon. ChangeItem either fills
 * the slot from an IItemData, copying its frame, texture and animation IDs and then redrawing, or
 * empties it. Owners hook the changed and selected delegates to react to redraws and taps. The
 * slot also records its page and index positions for bag and warehouse views.
 */
using UnityEngine;

public class ItemIcon : DraggableIconButton, IWarehouseIcon
{
	public enum ItemState
	{
		wearing,
		inBag,
		inStore,
		inSlot,
		/// <summary>
		/// Shares the underlying value of wearing, so code comparing states cannot tell the two
		/// apart.
		/// </summary>
		inCharacter = wearing,
	}
	
	public delegate void ItemChangedEvent(ItemIcon itemIcon);
	public delegate void ItemDropEvent(ItemIcon itemIcon);
	public delegate void ItemSelectedEvent(ItemIcon itemIcon);
	
	public ItemDropEvent 		dropEvent;
	public ItemChangedEvent 	changedEvent;
	public ItemSelectedEvent	selectedEvent;
	
	public ItemState 			itemState;
	private int 		intPageOfBag;
	private int 		intPageOfWarehouse;
	private int 		intIndexInPage;
	private IItemData			item;
	
	public bool 				autoCheckEnableDrag = true;
	
	#region #GetSet

	public ItemTable.ItemType ItemType
	{
		get
		{
			if(item != null)
			{
				return item.ItemType;
			}

			return ItemTable.ItemType.Nothing;
		}
	}

	
	// position information 
	public int PageOfBag
	{
		set { intPageOfBag = value; }
		get { return intPageOfBag; }
	}
	public int PageOfWarehouse
	{
		set { intPageOfWarehouse = value; }
		get { return intPageOfWarehouse; }
	}
	public int IndexInPage
	{
		set { intIndexInPage = value; }
		get { return intIndexInPage; }
	}

	public IItemData ItemData
	{
		get { return item; }
	}
	
	public ItemState State
	{
		get { return itemState; }
	}
	#endregion
	
	#region #Unity_method
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		item = null;
		
		dropEvent 	 = null;
		changedEvent = null;
		selectedEvent = null;
	}

	protected override void Start ()
	{
		base.Start();
		ChangeToEmptyState();
		set_EnableDrag(booIsEmptyIcon);
		HideSelected();
	}
	#endregion	

    /// <summary>
    /// Only a press is handled, and pressing an icon that is already selected does nothing and
    /// plays no sound.
    /// </summary>
    public override void ProcessInput(ref POINTER_INFO ptr)
    {
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			if(!IsSelecting())
			{
				MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);
	            set_Selected();
			}
		}
    }
	
	public override bool IsHavingData()
	{
		return !(item == null);
	}
	
	public override void set_Selected() {
		// The selected delegate fires before the base selection runs, so handlers see the state
		// from before this icon becomes selected.
		if (selectedEvent!=null) selectedEvent(this);
		
		base.set_Selected();      
    }
	
	public void Selected() { set_Selected(); }
	
	/// <summary>
	/// Requires item to be set: ChangeItem assigns it first, and calling this on an empty slot
	/// would throw a NullReferenceException at the property update.
	/// </summary>
	public override void  ChangeToCurIcon()
	{
		ChangeIcon(intCurSpriteID, 0 , intCurIconID);
		booIsEmptyIcon = false;
		
		if(autoCheckEnableDrag)
		{
			set_DragEnableByEmptyIcon();
		}
		
		item.ChangeIconProperty(properties);
		
		if(changedEvent != null)
			changedEvent(this);
	}
	
	private void HideAllPropertySprite()
	{
		properties.HideAll(true);
    }

	public void ChangeItem(IItemData itemData)
	{
		if(itemData == null)
		{
			ChangeToEmpty();
		}
		else
		{
			item = itemData;
			intCurIconID = item.FrameID;
			intCurSpriteID = item.TextureID;
			intCurAniID = item.AniID;

			// Item types other than Equip, Props or the two skill types leave iconType as it was
			// for the previous item.
			if(item.ItemType == ItemTable.ItemType.Equip)
			{
				iconType = IconType.Equip;
			}
			else if(item.ItemType == ItemTable.ItemType.Props)
			{
				iconType = IconType.Props;
			}
			else if(item.ItemType == ItemTable.ItemType.ActiveSkill || item.ItemType == ItemTable.ItemType.PassiveSkill)
			{
				iconType = IconType.Skill;
			}
			
			ChangeToCurIcon();
		}
	}

    public void ChangeToEmpty()
    {
		ChangeToEmptyState();
        HideAllPropertySprite();
        booCurHideState = true;
		
		set_EnableDrag(false);

		// The item reference is cleared last, so the icon reports having no data only after it has
		// been redrawn as empty.
		item = null;
    }

	/// <summary>
	/// The explicit interface member forwards to the inherited IsEmpty.
	/// </summary>
	bool IWarehouseIcon.IsEmpty
	{
		get
		{
			return IsEmpty;
		}
	}
}
