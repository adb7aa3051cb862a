/*
 * Runs the equipment-change menu, where items are dragged between the player's bag, the current
 * hero's worn equipment icons and the props slots, and a selected item can be upgraded.
 * InitailzeCustomData subscribes the drag, drop and select events of every bag, worn-equipment and
 * props icon to this class's handlers, so it must run before those icons are used. Each handler
 * first changes the character data or the bag, then reruns itemCompare and refreshes the hero
 * display. The inherited selectingIcon, set by CheckEnablePlusEvent, is the shared state that
 * PlusEvent and StrengthEquipOrSkillByMoney act on.
 */
using UnityEngine;

public class ChangeEquipMenuManager : HeroInfoWithPlusMenu
{
    public ItemWarehouse bag;
    public ItemIconDropBoard addToBagBoard;
    public ItemIconDropBoard wearEquipBoard;
    public PropsSlotManager propsSlotManager;
    public ItemCompare itemCompare;
    public SelectingInfoBoard selectingInfoBoard;

    #region implement virtual function
		protected override void InitailzeCustomData()
		{
			base.InitailzeCustomData();

            menuDataCenter.needSaveData = true;
            LinkCharacterMenuEvent();
			bag.Initialize( menuDataCenter.PlayerBag );
			
			#region set event in bag item
			foreach( ItemIcon icon in bag.ItemIcons){
                // While a bag icon is dragged the wear-equipment board is put in front and is put
                // back when the drag ends; worn-equipment and props icons use the same pairing
                // with the add-to-bag board.
                icon.DragControl.startDragEvent += wearEquipBoard.PutToFront;
				icon.DragControl.endDragEvent += wearEquipBoard.PutToBack;
				// A drop of a bag icon runs ChangeEquipEvent, and selecting it updates the info
				// board and plus button.
				icon.dropEvent += ChangeEquipEvent;
				icon.selectedEvent += CheckEnablePlusEvent;
			}
			#endregion
			
			#region set event in wearing equipment
			foreach( ItemIcon equipIcon in heroInfoUIController.equipIconManager.Icons){
				equipIcon.DragControl.startDragEvent += addToBagBoard.PutToFront;
				equipIcon.DragControl.endDragEvent += addToBagBoard.PutToBack;
			
				equipIcon.dropEvent += RemoveEquipFromCharacterEvent;
				equipIcon.selectedEvent += CheckEnablePlusEvent;
			}
			#endregion
			
			
			#region set props slot
				propsSlotManager.dropItemEvent += DropPropsToSlotEvent;
				propsSlotManager.changeItemWithBagEvent += ChangePropsWithBagEvent;
				// Slots are filled from the data center before their icons get handlers attached
				// below.
				propsSlotManager.UpdateSlot( menuDataCenter );
				
				foreach( ItemIcon propsIcon in propsSlotManager.Icons ){
					propsIcon.DragControl.startDragEvent += addToBagBoard.PutToFront;
					propsIcon.DragControl.endDragEvent += addToBagBoard.PutToBack;
					propsIcon.selectedEvent += CheckEnablePlusEvent;
					propsIcon.dropEvent += AddPropsToBagEvent;
				}
            #endregion
			bag.AddSelectedEventToAllPages( ChangeWarehousePageEvent );

            // While the equip tutorial is Working, SelectKnight runs before character selection is
            // linked.
            if( menuDataCenter.EquipTutorialState == TutorialChecker.TutorialCompletState.Working )
            {
                this.SelectKnight();
            }


            LinkCharacterSelecting();

            // Adds 0.3 to the loading progress when a LevelLoader exists; the store menu adds the
            // same amount.
            if (LevelLoader.instance != null)
                LevelLoader.instance.LoadingValue += 0.3f;
        }

        protected override void UpdateCharacterSelecting() 
        {
            // The old selection is cleared first so the info board and plus button do not keep
            // showing an item of the previous character.
            this.ClearSelectingInfo();
            this.curCharacter = this.characterMenu.get_CurCharacterInfo();
            this.heroInfoUIController.UpdateHeroInfo(curCharacter);
            this.selectingInfoBoard.SetInfo(curCharacter.GetSelectingInfo());
            this.itemCompare.SetCompareData(curCharacter);
            this.HideSelection();
        }
        public override void RefreshDataInMenu()
        {
            // Whether an icon was selected is recorded before the bag refresh so its Selected
            // state can be reapplied afterwards.
            bool selectingIconIsNull = selectingIcon == null ? true : false;
            this.bag.RefreshItems();
            this.itemCompare.CompareAll();
            
            if (!selectingIconIsNull)
            {
                this.selectingIcon.Selected();
            }

            this.UpdateCharacterSelecting();
            this.SetWeaponPSEmitDelay(1.0f);
        }
    #endregion
		
	#region add self event
		/// <summary>
		/// When the warehouse page changes, comparison marks are recomputed and the current
		/// selection is cleared.
		/// </summary>
		public void ChangeWarehousePageEvent()
		{
			itemCompare.CompareAll();
			ClearSelectingInfo();
		}
		
		private void ClearSelectingInfo(){
			if(selectingIcon != null)
			{	
                selectingIcon.HideSelected();
                SetPlusButton( false );
			}
			selectingInfoBoard.HideAll();
			
		}
		
		public void RemoveEquipFromCharacterEvent( ItemIcon wearingItemIcon ){
			
			// The item enters the bag before the hero's slot is cleared, so a full bag leaves both
			// the hero and the bag unchanged.
			if( bag.AddItem( wearingItemIcon ) ){//check if in bag still has space
				CharacterDataAdapter curCharacterData = characterMenu.get_CurCharacterInfo();
				curCharacterData.ClearWearingEquip( wearingItemIcon.ItemData.KindID );
                wearingItemIcon.ChangeToEmptyState();
				ClearSelectingInfo();
				itemCompare.CompareAll();
				
				heroInfoUIController.UpdateEquip( curCharacterData );
			}
			else{//full, cannot do anything
                MessageBox.Instance.AddMessage(TextTable.get_UITextByID(24), MessageWindowType.OK, null, null, 2, 1); 
				return;
			}
			
		}
		
		/// <summary>
		/// Equips a bag item on the current hero. The worn item of the same KindID is read before
		/// ChangeWearingEquip replaces it: if there was none the bag icon is removed, otherwise the
		/// bag icon is changed to hold the old item, so the two swap places.
		/// </summary>
		public void ChangeEquipEvent( ItemIcon itemInBag ){			
			CharacterDataAdapter curCharacterData = characterMenu.get_CurCharacterInfo();
			
			//change equip
			bool isNew = false;
			IItemData equipedEquip = curCharacterData.Get_WearingEquip( itemInBag.ItemData.KindID );
			if( equipedEquip == null ){
				isNew = true;
			}
			curCharacterData.ChangeWearingEquip( itemInBag.ItemData );
			
			//change itemIcon
			if( isNew ){
				bag.RemoveItem( itemInBag );
			}
			else{
				bag.ChangeItem( itemInBag, equipedEquip, true );
			}
			
			itemCompare.CompareAll();
			ClearSelectingInfo();
			heroInfoUIController.UpdateEquip( curCharacterData );
		}
		
		/// <summary>
		/// Stores the icon as selectingIcon; an empty icon hides the info board and disables plus,
		/// otherwise the item's info is shown and plus is enabled only when the item allows
		/// upgrading.
		/// </summary>
		protected override void CheckEnablePlusEvent( ItemIcon itemIcon ){
			selectingIcon = itemIcon;
			if( itemIcon.IsEmpty )
			{
				SetEmptySelect();
			}
			else
			{
				SelectingInfo[] sel = itemIcon.ItemData.GetSelectingInfo();
				
				if( itemIcon.ItemData.EnablePlus )
				{
                    // The upgrade price goes into the first info entry, so GetSelectingInfo must
                    // return at least one entry.
                    sel[0].plusMoney = itemIcon.ItemData.PlusPrice;
                    SetPlusButton( true );
				}
                else
                {
                    SetPlusButton( false );
                }
				selectingInfoBoard.SetInfo( sel );
			}

        }
		
		private void SetEmptySelect(){
            selectingInfoBoard.HideAll();
            SetPlusButton( false );
		}

        /// <summary>
        /// Charges PlusPrice, then replaces the selected item with the equipment found by its
        /// PlusOKID, either on the hero or in the bag.
        /// </summary>
        protected override void PlusEvent()
        {
            menuDataCenter.Money -= selectingIcon.ItemData.PlusPrice;
            MenuSoundManager.instance.PlayMenuSound(MenuSoundType.plus);
			AchievementManager.AddEquip(selectingIcon.ItemData.PlusOKID);
			
            //change equip
            if( selectingIcon.itemState == ItemIcon.ItemState.inCharacter ){
                // The icon is changed first so that selectingIcon.ItemData on the next line is
                // already the upgraded item handed to the hero.
                selectingIcon.ChangeItem( EquipmentTable.get_Equip( selectingIcon.ItemData.PlusOKID ) );
                curCharacter.ChangeWearingEquip( selectingIcon.ItemData );
                heroInfoUIController.UpdateEquip( curCharacter );
            }
            //change equip in bag
            else if( selectingIcon.itemState == ItemIcon.ItemState.inBag ){
				bag.ChangeItem( selectingIcon, EquipmentTable.get_Equip( selectingIcon.ItemData.PlusOKID ), false );
           }
			// Only the changed icon is compared again, and reselecting it refreshes the info board
			// for the upgraded item.
			itemCompare.Compare( selectingIcon );
			selectingIcon.Selected();
        }
		
		/// <summary>
		/// Moves props from a slot back to the bag; the slot is emptied only after the bag has
		/// accepted the item.
		/// </summary>
		public void AddPropsToBagEvent( ItemIcon propsInSlot ){
			if( bag.AddItem( propsInSlot ) ){
				propsSlotManager.RemoveItemInSlot( propsInSlot.IndexInPage );
				ClearSelectingInfo();
			}
			else{
				MessageBox.Instance.AddMessage(TextTable.get_UITextByID(24), MessageWindowType.OK, null, null, 2, 1); 
				return;
			}
		}
		
		/// <summary>
		/// Swaps a bag item with a slot item; tmp keeps the bag item because ChangeItem overwrites
		/// the bag icon's data. Nothing happens unless the first icon is in the bag.
		/// </summary>
		public void ChangePropsWithBagEvent( ItemIcon propsIconInBag, ItemIcon propsIconInSlot ){
		if( propsIconInBag.itemState == ItemIcon.ItemState.inBag ){
			IItemData tmp = propsIconInBag.ItemData;
			bag.ChangeItem( propsIconInBag, propsIconInSlot.ItemData, true );
			propsIconInSlot.ChangeItem( tmp );
			}
		}
		
		/// <summary>
		/// Puts a bag item into the slot and removes it from the bag; drops from anywhere but the
		/// bag are ignored.
		/// </summary>
		public void DropPropsToSlotEvent( ItemIcon skillFromBag, ItemIcon skillFromSlot ){
		if( skillFromBag.itemState == ItemIcon.ItemState.inBag ){
				skillFromSlot.ChangeItem( skillFromBag.ItemData );
				bag.RemoveItem( skillFromBag );
			}
		}

        /// <summary>
        /// Same upgrade steps as PlusEvent, but no money is deducted.
        /// </summary>
        protected override void StrengthEquipOrSkillByMoney()
        {
            Debug.Log("Strength Equip Or Skill By Money!!");
            MenuSoundManager.instance.PlayMenuSound(MenuSoundType.plus);
            AchievementManager.AddEquip(selectingIcon.ItemData.PlusOKID);

            //change equip
            if (selectingIcon.itemState == ItemIcon.ItemState.inCharacter)
            {
                selectingIcon.ChangeItem(EquipmentTable.get_Equip(selectingIcon.ItemData.PlusOKID));
                curCharacter.ChangeWearingEquip(selectingIcon.ItemData);
                heroInfoUIController.UpdateEquip(curCharacter);
            }
            //change equip in bag
            else if (selectingIcon.itemState == ItemIcon.ItemState.inBag)
            {
                bag.ChangeItem(selectingIcon, EquipmentTable.get_Equip(selectingIcon.ItemData.PlusOKID), false);
            }
            itemCompare.Compare(selectingIcon);
            selectingIcon.Selected();
        }
    #endregion
}
