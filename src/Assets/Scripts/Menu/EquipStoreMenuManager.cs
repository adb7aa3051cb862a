/*
 * Runs the equipment store, showing the player's bag and the store stock as two ItemWarehouse
 * views. Buying happens by dropping a store icon or tapping buy, selling by dropping a bag icon or
 * tapping sell, and each asks for confirmation in a Yes/No message box whose callback completes
 * the trade. Between the prompt and its callback the pending icon is held in buyingItem or
 * sellingItem. Update polls the selected icon every frame so the buttons and info board follow a
 * deselection. Warehouse icon handlers are attached the first time RefreshDataInMenu runs, and the
 * store data is saved after each purchase and when the menu is disabled.
 */
using UnityEngine;

public class EquipStoreMenuManager : MenuManager
{
    public ItemWarehouse bag;
	public ItemWarehouse store;
	public ItemIconDropBoard bagDropboard;
	public ItemIconDropBoard storeDropboard;
	public EventTwoStateButton sellButton;
	public EventTwoStateButton buyButton;
	public EventButton resetStoreButton;
	public ItemCompare itemCompare;
	public SelectingInfoBoard selectingInfoBorad;

	//tmp data
	private ItemIcon buyingItem;
	private ItemIcon sellingItem;
	private ItemIcon selectingItem;
	private string buyString;
	private string sellString;
	private string resetStoreString;
	/// <summary>
	/// Price of restocking the store, shown in the reset prompt and charged in CheckResetStore.
	/// </summary>
	private int intResetStoreMoney = 100;
	
	#region MonoBehavior
		/// <summary>
		/// Store data is saved before the base class shuts down, then the cached icons and strings
		/// are dropped.
		/// </summary>
		protected override void OnDisable(){
            menuDataCenter.equipStore.SaveData();
			base.OnDisable();
			buyingItem = null;
			sellingItem = null;
			selectingItem = null;
			buyString = null;
			sellString = null;
			resetStoreString = null;
		}
		
		private void Update(){
			CheckSelecting();
		}
	#endregion
	
	#region implement
        protected override void InitailzeCustomData()
		{
			base.InitailzeCustomData();
			
			LinkCharacterMenuEvent();
			
			buyString = TextTable.get_UITextByID( 20 );
			sellString = TextTable.get_UITextByID( 21 );
			// With a cost of 100 the prompt reads text 27, then "(", text 54 and "100", then ")".
			resetStoreString = TextTable.get_UITextByID( 27 ) + "(" + TextTable.get_UITextByID(54) + intResetStoreMoney.ToString() + ")";
			//set function
			resetStoreButton.myEvent = TapResetStoreButtonEvent;
	
            sellButton.myEvent = TapSellBuyButtonEvent;

            buyButton.myEvent = TapSellBuyButtonEvent;

            // Both buttons stay disabled until an item is selected.
            buyButton.StopInput();
            sellButton.StopInput();
            
			selectingInfoBorad.HideAll();

            LinkCharacterSelecting();

            if (LevelLoader.instance != null)
            {
                LevelLoader.instance.LoadingValue += 0.3f;

                // A pending restock from the LevelLoader runs ResetStore directly, so it costs
                // nothing, and the flag is cleared so it happens once.
                if (LevelLoader.instance.needUpdateStroe)
                {
                    this.ResetStore();
                    LevelLoader.instance.needUpdateStroe = false;
                }
            }
		}

        /// <summary>
        /// Team members are added first in teamInfoIndex order, skipping -1 entries, then bought
        /// characters that are not in the team; for example {2, -1, 0} adds characters 2 and 0
        /// before the others.
        /// </summary>
        protected override void CharacterToMenuOnStart()
        {
            int memberIndex = 0;
            for (int i = 0; i < menuDataCenter.teamInfoIndex.Length; i++)
            {
                memberIndex = menuDataCenter.teamInfoIndex[i];
                if (memberIndex != -1)
                {
                    characterMenu.Add_Character(menuDataCenter.CharacterInfo[memberIndex]);
                }
            }

            foreach (CharacterDataAdapter temp in menuDataCenter.CharacterInfo)
            {
                if (temp.BoughtState && !temp.TeamState)
                    characterMenu.Add_Character(temp);
            }
        }

        protected override void UpdateCharacterSelecting() 
        {
            CharacterDataAdapter cha = characterMenu.get_CurCharacterInfo();
            itemCompare.SetCompareData(cha);
        }

        public override void RefreshDataInMenu()
        {
            // The IsInitialized checks make the handlers attach only once; without them every
            // refresh would add another subscription and each drop would fire repeatedly.
            if (!bag.IsInitialized)
            {
                bag.Initialize(menuDataCenter.PlayerBag);
                bag.AddSelectedEventToAllPages(ChangeWarehousePageEvent);
                foreach (ItemIcon itemIcon in bag.ItemIcons)
                {
                    // Dragging a bag icon brings the store board forward, since dropping there
                    // sells; store icons do the reverse with the bag board and buy.
                    itemIcon.DragControl.startDragEvent += storeDropboard.PutToFront;
                    itemIcon.DragControl.endDragEvent += storeDropboard.PutToBack;
                    itemIcon.dropEvent += CheckDropSellEvent;
                    itemIcon.selectedEvent += SelectingItemEvent;
                }
            }

            if (!store.IsInitialized)
            {
                store.Initialize(menuDataCenter.StoreBag);
                store.AddSelectedEventToAllPages(ChangeWarehousePageEvent);
                foreach (ItemIcon itemIcon in store.ItemIcons)
                {
                    itemIcon.DragControl.startDragEvent += bagDropboard.PutToFront;
                    itemIcon.DragControl.endDragEvent += bagDropboard.PutToBack;
                    itemIcon.dropEvent += CheckDropBuyEvent;
                    itemIcon.selectedEvent += SelectingItemEvent;
                }
            }
            store.RefreshItems();
            bag.RefreshItems();
            this.itemCompare.CompareAll();
            this.selectingInfoBorad.HideAll();
        }
    #endregion

	#region add self event
		public void ChangeWarehousePageEvent(){	
			itemCompare.CompareAll();
		}
		
		/// <summary>
		/// Called every frame from Update; once the selected icon is no longer selecting, the
		/// selection is dropped and the board and buttons reset.
		/// </summary>
		protected void CheckSelecting(){
			if( selectingItem!=null && !selectingItem.IsSelecting() )
			{
                selectingItem = null;
				selectingInfoBorad.HideAll();
				SetSellAndBuyButtonState();
			}
		}
		
		/// <summary>
		/// Null or empty selection disables both buttons; a bag item enables only sell and a store
		/// item only buy, and any other state leaves the buttons as they are.
		/// </summary>
		protected void SetSellAndBuyButtonState(){
			if( selectingItem == null || selectingItem.ItemData == null )
			{
                buyButton.StopInput();
                sellButton.StopInput();
				return;
			}
			if( selectingItem.itemState == ItemIcon.ItemState.inBag )
			{
				buyButton.StopInput();
                sellButton.EnableInput();
			}
			else if( selectingItem.itemState == ItemIcon.ItemState.inStore )
			{
                buyButton.EnableInput();
                sellButton.StopInput();
			}			
		}
		
		protected void TapSellBuyButtonEvent()
		{
			if( selectingItem == null || selectingItem.ItemData == null )
			{
				return;
			}
			if( selectingItem.itemState == ItemIcon.ItemState.inBag ){
				CheckDropSellEvent( selectingItem );
			}
			else if( selectingItem.itemState == ItemIcon.ItemState.inStore ){
				CheckDropBuyEvent( selectingItem );
			}			
		}
		
        /// <summary>
        /// A price equal to the current money is enough to open the confirmation. Otherwise
        /// Ver_BuyGoldSwitch decides between a plain notice and a Yes/No prompt whose Yes runs
        /// GoToMoneyStore.
        /// </summary>
        protected void CheckDropBuyEvent( ItemIcon itemIcon )
        {
            if (menuDataCenter.Money >= itemIcon.ItemData.BuyPrice)
            {
                buyingItem = itemIcon;
                MessageBox.Instance.AddMessage(buyString, MessageWindowType.YesNo, BuyEvent, null, 2, 1);
            }
            else
            {
                if (!VersionControl.Ver_BuyGoldSwitch)
                {
                    MessageBox.Instance.AddMessage(TextTable.get_UITextByID(206), MessageWindowType.OK, null, null, 2, 1); 
                }
                else
                {
                    MessageBox.Instance.AddMessage(TextTable.get_UITextByID(25), MessageWindowType.YesNo, GoToMoneyStore, null, 200, 201);
                }
            }
        }
        /// <summary>
        /// Finds the object tagged MenuFacade and brings in the submenu at index 2 of its submenu
        /// icons.
        /// </summary>
        public static void GoToMoneyStore()
        {
            GameObject menuFacadeObj = GameObject.FindWithTag("MenuFacade");
            MenuFacade menuFacade = menuFacadeObj.GetComponent<MenuFacade>();
            if (menuFacade != null)
            {
                menuFacade.subMenuIconManager.subMenuIcons[2].BringInMenu();
            }
        }
		
		/// <summary>
		/// Money is taken only after the bag accepts the item, so a full bag shows message 24 and
		/// changes nothing; buyingItem is cleared in both cases.
		/// </summary>
		protected void BuyEvent(){
            if (bag.AddItem(buyingItem))
            {
                menuDataCenter.Money -= buyingItem.ItemData.BuyPrice;
                MenuSoundManager.instance.PlayMenuSound(MenuSoundType.moneyChanged);
				AchievementManager.AddEquipCheck(buyingItem.ItemData.ItemID);
				store.RemoveItem( buyingItem );
				menuDataCenter.equipStore.SaveData();
                itemCompare.CompareAll();
            }
            else
            {
                MessageBox.Instance.AddMessage(TextTable.get_UITextByID(24), MessageWindowType.OK, null, null, 2, 1); 
            }
			buyingItem = null;
		}
		
		/// <summary>
		/// No price check is needed because selling only adds money.
		/// </summary>
		protected void CheckDropSellEvent( ItemIcon itemIcon ){
			sellingItem = itemIcon;
            MessageBox.Instance.AddMessage(sellString, MessageWindowType.YesNo, SellEvent, null, 2, 1);
		}
		
		protected void SellEvent(){
			menuDataCenter.Money += sellingItem.ItemData.SellPrice;
            MenuSoundManager.instance.PlayMenuSound(MenuSoundType.moneyChanged);
			bag.RemoveItem( sellingItem );
			itemCompare.CompareAll();
			selectingInfoBorad.HideAll();
			sellingItem = null;
		}
		
		protected void SelectingItemEvent( ItemIcon itemIcon ){
			selectingItem = itemIcon;
			SetSellAndBuyButtonState();
			
			if( itemIcon.ItemData == null )
			{
				selectingInfoBorad.HideAll();
				return;
			}
			
			// The first info entry shows the sell price for bag items and the buy price for store
			// items.
			SelectingInfo[] infos = itemIcon.ItemData.GetSelectingInfo();
			if( itemIcon.itemState == ItemIcon.ItemState.inBag )
            {
				infos[0].gameMoney = itemIcon.ItemData.SellPrice;
            }
            else if(itemIcon.itemState == ItemIcon.ItemState.inStore)
            {
				infos[0].gameMoney = itemIcon.ItemData.BuyPrice;
            }
			selectingInfoBorad.SetInfo( infos );
			
		}
		
		protected void TapResetStoreButtonEvent(){
            MessageBox.Instance.AddMessage(resetStoreString, MessageWindowType.YesNo, CheckResetStore, null, 2, 1);
		}
		
		protected void CheckResetStore(){
            MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);
			// The reset cost is charged only when the money covers it; otherwise the same shortage
			// messages as buying are shown.
			if( this.menuDataCenter.Money >= intResetStoreMoney ){
				menuDataCenter.Money -= intResetStoreMoney;
				ResetStore();
			}
			else{
                if( !VersionControl.Ver_BuyGoldSwitch ){
				    MessageBox.Instance.AddMessage( TextTable.get_UITextByID(206), MessageWindowType.OK, null, null, 2, 1 );
                }
                else{
                    MessageBox.Instance.AddMessage( TextTable.get_UITextByID(25), MessageWindowType.YesNo, GoToMoneyStore, null, 200, 201 );
                }
			}
		}
		
		/// <summary>
		/// Calls equipStore.OnSell and refreshes the store view only when it is already
		/// initialized; before that, RefreshDataInMenu refreshes it after initializing.
		/// </summary>
		public void ResetStore(){
            menuDataCenter.equipStore.OnSell();
			if( store.IsInitialized )
			{
				store.RefreshItems();
				itemCompare.CompareAll();
			}
		}
	#endregion
}
