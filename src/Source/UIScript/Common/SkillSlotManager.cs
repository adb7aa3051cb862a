/*
 * Skill slots that edit the active or passive skill arrays of the current CharacterDataAdapter,
 * showing one kind at a time as chosen by curSkillType. ChangeCharacterData sets the character and
 * redraws the slots. Drops, removals and UpdateUsingSkillData write back through Set_ActiveSkill
 * or Set_PassiveSkill. A slot whose IsEnableControl is false ignores drops and removals.
 */
using UnityEngine;

public class SkillSlotManager : ItemSlotManager {
	
	private CharacterDataAdapter curCharacter;
	/// <summary>
	/// Defaults to ActiveSkill, so a character set before any RefreshSkills call shows active
	/// skills.
	/// </summary>
	private ItemTable.ItemType curSkillType = ItemTable.ItemType.ActiveSkill;
	
	#region #Unity_method
	protected override void OnDisable()
	{
		base.OnDisable();
		curCharacter = null;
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
	
	public override void DropItemToSlot(ItemIcon droppedSkill,int slotIndex)
	{
		if(!itemIcons[slotIndex].IsEnableControl)
		{
			return ;
		}
		
		if(droppedSkill.itemState == ItemIcon.ItemState.inBag)
		{
			// The array written is chosen by the dropped skill's own type, not by curSkillType.
			// Any type other than ActiveSkill goes to passiveSkillData at this index.
			if(droppedSkill.ItemData.ItemType == ItemTable.ItemType.ActiveSkill)
			{
				// Occupied slot: the data is captured, the swap event fires, then the data is
				// stored. Empty slot: the data is stored first, then dropItemEvent fires.
				if(curCharacter.activeSkillData[slotIndex] != null)
				{
					IItemData itemData = droppedSkill.ItemData;
					if(changeItemWithBagEvent != null)
					{
						changeItemWithBagEvent(droppedSkill,itemIcons[slotIndex]);
					}
					
					curCharacter.Set_ActiveSkill(slotIndex, itemData);
				}
				else
				{
					curCharacter.Set_ActiveSkill(slotIndex, droppedSkill.ItemData);
					
					if(dropItemEvent != null)
					{
						dropItemEvent(droppedSkill,itemIcons[slotIndex]);
					}
				}
			}
			else
			{
				if(curCharacter.passiveSkillData[slotIndex] != null)
				{
					IItemData itemData = droppedSkill.ItemData;
					if(changeItemWithBagEvent != null)
					{
						changeItemWithBagEvent(droppedSkill,itemIcons[slotIndex]);
					}
					
					curCharacter.Set_PassiveSkill(slotIndex, itemData);
				}
				else
				{
					curCharacter.Set_PassiveSkill(slotIndex, droppedSkill.ItemData);
					
					if(dropItemEvent != null)
					{
						dropItemEvent(droppedSkill,itemIcons[slotIndex]);
					}
				}
			}
		}
		else
		{
			// A skill from anywhere but the bag redraws the slot first and then stores it, with no
			// event.
			itemIcons[slotIndex].ChangeItem(droppedSkill.ItemData);
			
			if(droppedSkill.ItemData.ItemType == ItemTable.ItemType.ActiveSkill)
			{
				curCharacter.Set_ActiveSkill(slotIndex, droppedSkill.ItemData);
			}
			else
			{
				curCharacter.Set_PassiveSkill(slotIndex, droppedSkill.ItemData);
			}
		}
	}
	
	/// <summary>
	/// Fills the first slot whose icon holds no item, and does nothing if all are full. It goes
	/// through DropItemToSlot and stops after the first empty slot, so if that slot is disabled the
	/// skill is not placed anywhere.
	/// </summary>
	public void AddSkillToEmptySlot(ItemIcon skillIcon)
	{
		for(int i = 0; i < itemIcons.Length; i++)
		{
			if(itemIcons[i].ItemData == null)
			{
				DropItemToSlot(skillIcon,i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Any other type leaves curSkillType and the slots unchanged. Index i of the chosen array is
	/// read for each icon, so the array needs at least as many entries as itemIcons.
	/// </summary>
	public void RefreshSkills(ItemTable.ItemType skillType)
	{
		if(skillType == ItemTable.ItemType.ActiveSkill)
		{
			curSkillType = ItemTable.ItemType.ActiveSkill;
			for(int i=0;i<itemIcons.Length;i++)
			{
				itemIcons[i].ChangeItem(curCharacter.activeSkillData[i]);
			}
		}
		else if(skillType == ItemTable.ItemType.PassiveSkill)
		{
			curSkillType = ItemTable.ItemType.PassiveSkill;
			for(int i=0;i<itemIcons.Length;i++)
			{
				itemIcons[i].ChangeItem(curCharacter.passiveSkillData[i]);
			}
		}
	}
	
	/// <summary>
	/// Copies whatever each icon holds, nulls included, back into the array for the shown type.
	/// </summary>
	public void UpdateUsingSkillData()
	{
		for(int i=0;i<itemIcons.Length;i++)
		{
			if(curSkillType == ItemTable.ItemType.ActiveSkill)
			{
				curCharacter.Set_ActiveSkill(i,itemIcons[i].ItemData);
			}
			else
			{
				curCharacter.Set_PassiveSkill(i,itemIcons[i].ItemData);	
			}
		}
	}
	
	/// <summary>
	/// Compares by reference against the array for the skill's type, checking as many entries as
	/// there are icons. An icon with no data returns false.
	/// </summary>
	public bool CheckUsingState(ItemIcon skill)
	{
		if(skill.ItemData == null)
		{
			return false;
		}
		
		if(skill.ItemType == ItemTable.ItemType.ActiveSkill)
		{
			for(int i = 0; i < itemIcons.Length; i++)
			{
				if(skill.ItemData == curCharacter.activeSkillData[i])
				{
					return true;
				}
			}
		}
		else
		{
			for(int i = 0; i < itemIcons.Length; i++)
			{
				if(skill.ItemData == curCharacter.passiveSkillData[i])
				{
					return true;
				}
			}
		}
		
		return false;
	}
   
    public void ChangeCharacterData(CharacterDataAdapter characterData)
	{
		curCharacter = characterData;
		// Redraws with whichever type is currently shown.
		RefreshSkills(curSkillType);
	}
	
	public override void RemoveItemInSlot(int slotIndex)
	{
		if(!itemIcons[slotIndex].IsEnableControl)
		{
			return ;
		}
		
		base.RemoveItemInSlot(slotIndex);
		
		// Clears the entry in the array for the shown type, curSkillType, whereas drops choose the
		// array by the skill's own type.
		if(curSkillType == ItemTable.ItemType.ActiveSkill)
		{
			curCharacter.Set_ActiveSkill(slotIndex,null);
		}
		else
		{
			curCharacter.Set_PassiveSkill(slotIndex,null);	
		}
	}
}
