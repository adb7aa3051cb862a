/*
 * Runs the skill page of the hero menu: a warehouse of the current character's skills, a row of
 * skill slots, and an info board with buy and plus controls. Initialization wires the warehouse
 * icons, slot icons and worn-equipment icons to selection handlers and registers the drag-and-drop
 * events between warehouse and slots. Selecting a skill goes through CheckLearnedSkill: learned
 * skills go on to CheckEnablePlusEvent, and unlearned ones to CheckEnableBuySkill, which may queue
 * a yes/no message whose confirm callback is BuySkill. After learning or slot changes,
 * SetAllSkillIconState repaints every warehouse icon from curCharacter and the slot usage, so
 * curCharacter and selectingIcon are the state every handler shares.
 */
using UnityEngine;

// 技能頁
public class HeroSkillMenuManager : HeroInfoWithPlusMenu
{
	// 技能頁面 Index
	private const int SKILL_PROPERTY_PAGE = 1;

	// 技能插槽
	public SkillSlotManager slotManager;

	// 技能倉庫
	public ItemWarehouse skillWarehouseUI;

	// 可拖曳的 Board
	public ItemIconDropBoard skillDropBoard;

	// 選取資訊板
	public SelectingInfoBoard selectingInfoBoard;

	// [購買技能] 的文字
	private string checkingBuyString;
	// [需求等級] 的文字
	private string strLevelRequire;

	/// <summary>
	/// Infoindex of the character last shown; UpdateCharacterSelecting skips its full refresh when
	/// the new selection has this same index, unless GM commands are enabled.
	/// </summary>
	private int lastCharacterInfoIndex = -1;

	// ==================================
	// Override
	protected override void OnDisable()
	{
		base.OnDisable();

		// Cleared on disable; InitailzeCustomData reads it again from the text table.
		checkingBuyString = null;
	}

	// ==================================
	// 初始化
	protected override void InitailzeCustomData()
	{
		base.InitailzeCustomData();

		// 呼叫 MenuDataCenter.SaveData()
		menuDataCenter.needSaveData = true;

		LinkCharacterMenuEvent();
		// Takes the first character so the warehouse below can be initialized with a skill bag
		// before any character selection event has run.
		curCharacter = menuDataCenter.CharacterInfo[0];

		// 讀取文字表
		checkingBuyString = TextTable.UITextByID[TEXT_ID.CHECK_BUY];
		strLevelRequire = TextTable.UITextByID[TEXT_ID.LEVEL_REQUIRE];

		// 設定技能倉庫
		skillWarehouseUI.Initialize(curCharacter.SkillBag);
		// 添加事件
		// 選到主動技能頁面
		skillWarehouseUI.AddPageSelectedEvent(RefreshActiveSkillPageEvent, 0);
		// 選到被動技能頁面
		skillWarehouseUI.AddPageSelectedEvent(RefreshPassiveSkillPageEvent, 1);

		// 添加選擇事件
		foreach (ItemIcon skillIcon in skillWarehouseUI.ItemIcons)
		{
			// Every warehouse icon shares SelectSkillEvent, which decides between the buy path and
			// the plus path.
			skillIcon.selectedEvent += SelectSkillEvent;
		}

		// 註冊選擇事件
		heroInfoUIController.AddEquipSelectedEvent(SelectWearingEquip);

		// 註冊 拖放所需的事件
		slotManager.dropItemEvent += DropSkillToSlotEvent;
		// A drop from the bag onto a slot goes to DropSkillToSlotEvent; an exchange involving a
		// slot goes to ChangeSkillWithSlotEvent.
		slotManager.changeItemWithBagEvent += ChangeSkillWithSlotEvent;
		// Slot icons share the same selection handler, pull skillDropBoard to the front while
		// being dragged and push it back when the drag ends, and a drop of a slot icon returns it
		// to the warehouse.
		foreach (ItemIcon skill in slotManager.Icons)
		{
			skill.selectedEvent += SelectSkillEvent;
			skill.DragControl.startDragEvent += skillDropBoard.PutToFront;
			skill.DragControl.endDragEvent += skillDropBoard.PutToBack;
			skill.dropEvent += DropSkillToWarehouseEvent;
		}

		// 若在新手教學第一關 則自動選第一個角色
		if (menuDataCenter.SkillTutorialState == TutorialChecker.TutorialCompletState.Working)
			SelectKnight();

		// Linked after the tutorial auto-select, so the forced knight selection is in place when
		// selection events start arriving.
		LinkCharacterSelecting();

		if (LevelLoader.instance != null)
			LevelLoader.instance.LoadingValue += 0.3f;
	}

	// 選到不同的角色後 實際的刷新內容
	protected override void UpdateCharacterSelecting()
	{
		// With no characters in the menu there is nothing to show, and get_CurCharacterInfo is not
		// called.
		if (characterMenu.ButtonList.Count == 0)
			return;

		curCharacter = characterMenu.get_CurCharacterInfo();

		if (curCharacter.infoIndex == lastCharacterInfoIndex && !GMCommand.GMCommandEnabled)
			return;

		lastCharacterInfoIndex = curCharacter.infoIndex;

		heroInfoUIController.UpdateHeroInfo(curCharacter);
		// The bag and slot data must be replaced before SetAllSkillIconState runs at the end,
		// because it reads the warehouse icons and the slot usage of the new character.
		skillWarehouseUI.SetItemBag(curCharacter.SkillBag);
		slotManager.ChangeCharacterData(curCharacter);
		selectingInfoBoard.SetInfo(curCharacter.GetSelectingInfo());
		HideSelection();

		SetAllSkillIconState();
	}

	// 外部刷新
	public override void RefreshDataInMenu()
	{
		// Open God Mode, retrieve all skill
		if (GMCommand.GMCommandEnabled || VersionControl.Ver_UnlockGodMode)
		{
			// A null curCharacter means nothing has been shown yet, so the GM fill and repaint are
			// skipped.
			if (curCharacter != null)
			{
				// Fill all character bag
				for (int idx = 0; idx < menuDataCenter.CharacterInfo.Length; idx++)
				{
					// Fills the skill bag of every character, not only the one on screen.
					menuDataCenter.CharacterInfo[idx].SetSkillBag();
				}

				// Display
				SetAllSkillIconState();
			}
		}

		// Reordering runs before the tutorial select and UpdateCharacterSelecting, so the
		// selection is read from the reordered list.
		UpdateCharacterOrderByTeam();

		// 若在新手教學第一關 則自動選第一個角色
		if (menuDataCenter.SkillTutorialState == TutorialChecker.TutorialCompletState.Working)
			SelectKnight();

		UpdateCharacterSelecting();
		SetWeaponPSEmitDelay(1.0f);
	}

	// 根據角色順序調整右上角選擇角色介面 會在從TeamSet切換來時呼叫
	protected bool UpdateCharacterOrderByTeam()
	{
		// Walks the saved team slots in order and moves each filled member to the next menu
		// position. Example: teamInfoIndex {3, -1, 5} puts character 3 at menu index 0, skips slot
		// 1 without advancing, then puts character 5 at menu index 1. A member not found in the
		// menu (-1) still advances targetMenuIndex.
		int characterDataIndex = 0;
		int menuIndex = 0;
		int targetMenuIndex = 0;
		bool characterOrderChanged = false;

		for (int idx = 0; idx < menuDataCenter.teamInfoIndex.Length; idx++)
		{
			characterDataIndex = menuDataCenter.teamInfoIndex[idx];
			if (characterDataIndex != -1)
			{
				menuIndex = characterMenu.Get_CharacterOfMenuIndex(menuDataCenter.CharacterInfo[characterDataIndex]);
				if (menuIndex != -1 && menuIndex != targetMenuIndex)
				{
					characterMenu.Exchange_Character(menuIndex, targetMenuIndex);
					characterOrderChanged = true;
				}
				targetMenuIndex++;
			}
		}

		// Update the character icon position
		if (characterOrderChanged)
			characterMenu.UpdateScrollList();

		// True only when at least one exchange happened, which is also the only case that
		// refreshes the scroll list.
		return characterOrderChanged;
	}

	// ==================================
	// 改變技能倉庫的 Icon 狀態
	// 切換主動技能時呼叫
	protected void RefreshActiveSkillPageEvent()
	{
		// Slots switch to the active skill type first, so the repaint checks usage against the
		// slots of the page now shown.
		slotManager.RefreshSkills(ItemTable.ItemType.ActiveSkill);
		SetAllSkillIconState();
		selectingInfoBoard.HideAll();
		HideSelection();
	}

	// 切換被動技能時呼叫
	protected void RefreshPassiveSkillPageEvent()
	{
		// Same steps as the active page, for the passive skill type.
		slotManager.RefreshSkills(ItemTable.ItemType.PassiveSkill);
		SetAllSkillIconState();
		selectingInfoBoard.HideAll();
		HideSelection();
	}

	// Skill Icon的狀態切換
	private void SetSkillIconlLearnState(ItemIcon skillIcon, bool learnState)
	{
		// A learned icon becomes draggable, shows its base sprite, hides the unused marker and is
		// recorded on the character with a false flag; an unlearned icon loses dragging and shows
		// the sprite one after SpriteID.
		if (learnState)
		{
			skillIcon.set_EnableDrag(true);
			skillIcon.ChangeIcon(skillIcon.SpriteID, skillIcon.AniID, skillIcon.IconID);
			skillIcon.properties.Hide(PropertySprite.IconProperty.unused, true);
			curCharacter.RecordLearnedSkill(skillIcon.ItemData, false);
		}
		else
		{
			skillIcon.set_EnableDrag(false);
			skillIcon.ChangeIcon(skillIcon.SpriteID + 1, skillIcon.AniID, skillIcon.IconID);
		}
	}

	// 整個技能倉庫的 Icon狀態切換
	// 切換到不同角色時 重新清理技能icon的狀態
	private void SetAllSkillIconState()
	{
		// Two passes over the warehouse: the first sets learned or unlearned state per icon, and
		// the second marks icons in use by a slot and turns off their dragging. The order matters,
		// because the first pass turns dragging back on for every learned icon.
		ItemIcon[] skillIcons = skillWarehouseUI.ItemIcons;

		// 設定全部為已學會
		for (int idx = 0; idx < skillIcons.Length; idx++)
		{
			// Empty warehouse cells are skipped here because CheckLearnedSkill reads ItemData
			// without a null check.
			if (skillIcons[idx].ItemData != null)
				SetSkillIconlLearnState(skillIcons[idx], CheckLearnedSkill(skillIcons[idx]));
		}

		// 技能插槽有顯示的技能反灰
		for (int idx = 0; idx < skillIcons.Length; idx++)
		{
			if (slotManager.CheckUsingState(skillIcons[idx]))
			{
				skillIcons[idx].properties.Hide(PropertySprite.IconProperty.unused, false);
				skillIcons[idx].set_EnableDrag(false);
			}
		}
	}

	// 檢查技能倉庫內的技能是否已學會
	protected bool CheckLearnedSkill(ItemIcon skillIcon)
	{
		// Linear search of the character's learned active or passive IDs for this icon's ItemID.
		// Any other item type returns false.
		bool learnedSkill = false;

		if (skillIcon.ItemData.ItemType == ItemTable.ItemType.ActiveSkill)
		{
			for (int idx = 0; idx < curCharacter.LearnedActiceSkills.Length; idx++)
			{
				if (curCharacter.LearnedActiceSkills[idx] == skillIcon.ItemData.ItemID)
				{
					learnedSkill = true;
					break;
				}
			}
		}
		else if (skillIcon.ItemData.ItemType == ItemTable.ItemType.PassiveSkill)
		{
			for (int idx = 0; idx < curCharacter.LearnedPassiveSkills.Length; idx++)
			{
				if (curCharacter.LearnedPassiveSkills[idx] == skillIcon.ItemData.ItemID)
				{
					learnedSkill = true;
					break;
				}
			}
		}

		return learnedSkill;
	}

	// ==================================
	// 技能icon的選擇事件
	protected void SelectSkillEvent(ItemIcon skillIcon)
	{
		// Stored before branching, because CheckEnableBuySkill and the later BuySkill callback
		// both read selectingIcon.
		selectingIcon = skillIcon;

		if (skillIcon.ItemData == null)
			SetEmptySelect();
		else
		{
			// 若已學會技能則檢查可否強化
			if (CheckLearnedSkill(selectingIcon))
			{
				// Learned skills only offer the plus action.
				CheckEnablePlusEvent(selectingIcon);
			}
			// 檢查可否購買
			else
			{
				CheckEnableBuySkill(selectingIcon);
				// Unlearned skills cannot be plussed, so the button is turned off.
				SetPlusButton(false);
			}
		}
	}

	// 裝備icon的選擇事件
	protected void SelectWearingEquip(ItemIcon equipIcon)
	{
		selectingIcon = equipIcon;

		if (equipIcon.ItemData == null)
			SetEmptySelect();
		else
		{
			SelectingInfo[] selectingInfo = equipIcon.ItemData.GetSelectingInfo();

			if (equipIcon.ItemData.EnablePlus)
			{
				SetPlusButton(true);
				// Equipment puts the plus price only on the first info page, while skills put it
				// on every page.
				selectingInfo[0].plusMoney = equipIcon.ItemData.PlusPrice;
			}
			else
				SetPlusButton(false);

			selectingInfoBoard.SetInfo(selectingInfo);
		}
	}

	// 設定無選擇時的SelectingInfoBoard狀態
	private void SetEmptySelect()
	{
		selectingInfoBoard.HideAll();
		SetPlusButton(false);
	}

	// 確認技能可否購買 並作提示
	private void CheckEnableBuySkill(ItemIcon skillIcon)
	{
		// Reads selectingIcon, which SelectSkillEvent has just set to the same icon as skillIcon.
		// Cooldown bonuses from passives go onto page 1.
		SelectingInfo[] selectInfo = selectingIcon.ItemData.GetSelectingInfo();
		SetSkillCoolDownInfo(selectInfo, 1, selectingIcon.ItemData.ItemID);

		// 檢查可否購買 顯示相關提示
		if (skillIcon.ItemData.EnableBuy)
		{
			selectInfo[0].gameMoney = skillIcon.ItemData.BuyPrice;

			// Enough money queues a yes/no confirm that calls BuySkill. Otherwise only an OK
			// notice is shown, using outOfMoneyString from the base class.
			if (menuDataCenter.Money >= skillIcon.ItemData.BuyPrice)
			{
				MessageBox.Instance.AddMessage(checkingBuyString, MessageWindowType.YesNo,
					BuySkill, null, (int)TEXT_ID.YES, (int)TEXT_ID.NO);
			}
			else
			{
				MessageBox.Instance.AddMessage(outOfMoneyString, MessageWindowType.OK,
					null, null, (int)TEXT_ID.OK, (int)TEXT_ID.NO);
			}
		}
		// 不能購買的提示
		else
		{
			// For a skill that cannot be bought yet, the level-requirement text and the item's
			// ObjectLevel are appended in parentheses to the name on the first page.
			selectInfo[0].name += (" (" + strLevelRequire + " " + selectingIcon.ItemData.ObjectLevel.ToString() + ")");
		}

		selectingInfoBoard.SetInfo(selectInfo);
	}

	// 購買技能的變更
	protected void BuySkill()
	{
		// Runs as the confirm callback, so it checks again that a non-empty icon is still selected
		// before charging.
		if (selectingIcon == null || selectingIcon.IsEmpty)
			return;

		menuDataCenter.Money -= selectingIcon.ItemData.BuyPrice;
		MenuSoundManager.instance.PlayMenuSound(MenuSoundType.moneyChanged);

		// 購買新技能時 Icon的狀態轉換
		SetSkillIconlLearnState(selectingIcon, true);

		// 購買的技能如果有空格則安置空格
		slotManager.AddSkillToEmptySlot(selectingIcon);

		// Shows the now-learned skill with its plus state in place of the buy info.
		CheckEnablePlusEvent(selectingIcon);
	}

	// ==================================
	// 檢查可否強化技能的回應事件
	protected override void CheckEnablePlusEvent(ItemIcon itemIcon)
	{
		// An empty icon clears the board and disables plus.
		if (itemIcon.IsEmpty)
		{
			selectingInfoBoard.HideAll();
			SetPlusButton(false);
			return;
		}

		SelectingInfo[] selectInfo = itemIcon.ItemData.GetSelectingInfo();
		SetSkillCoolDownInfo(selectInfo, 1, itemIcon.ItemData.ItemID);

		if (itemIcon.ItemData.EnablePlus)
		{
			// Every page of the skill info gets the plus price.
			for (int i = 0; i < selectInfo.Length; i++)
				selectInfo[i].plusMoney = itemIcon.ItemData.PlusPrice;

			SetPlusButton(true);
		}
		else
			SetPlusButton(false);

		selectingInfoBoard.SetInfo(selectInfo);
	}

	// 設定技能的增減技能CD資訊
	protected void SetSkillCoolDownInfo(SelectingInfo[] infoPage, int pageIndex, int selectingSkillID)
	{
		// 如果是被動技能的話不作頁面設定
		if (infoPage.Length == 1)
			return;

		// Add skill reload time
		PassiveSkill addReloadPassiveSkillData = null;

		// 選擇的技能是否有受到被動技能影響
		for (int i = 0; i < curCharacter.passiveSkillData.Length; i++)
		{
			// A one-page info counts as a passive skill and gets no cooldown change. Otherwise,
			// each passive of the character whose skillCoolDownTarget contains the selected ID
			// adds its addSkillReloadTime to the first property of the given page; for example,
			// two matching passives adding 2 each raise it by 4.
			addReloadPassiveSkillData = (PassiveSkill)curCharacter.passiveSkillData[i];

			if (addReloadPassiveSkillData != null && addReloadPassiveSkillData.skillCoolDownTarget != null)
			{
				for (int j = 0; j < addReloadPassiveSkillData.skillCoolDownTarget.Length; j++)
				{
					if (addReloadPassiveSkillData.skillCoolDownTarget != null
						&& addReloadPassiveSkillData.skillCoolDownTarget[j] == selectingSkillID)
					{
						infoPage[pageIndex].properties[0].num += addReloadPassiveSkillData.addSkillReloadTime;
					}
				}
			}
		}
	}

	// 強化技能
	protected override void UpgradeSkill(ItemIcon skillIcon, IItemData newSkillData)
	{
		// 實際上的已學習技能資料的更換
		int learnedSkillIndex = curCharacter.RecordLearnedSkill(skillIcon.ItemData, true);

		// 移動位置在 SkillBag 的技能 傳進來的 icon 為 WarehouseIcon
		if (skillIcon.itemState == ItemIcon.ItemState.inBag)
		{
			// 更換掛在插槽上的技能資料
			ItemIcon[] skillIcons = slotManager.Icons;
			// A warehouse icon was upgraded, so the slot showing the same ItemData object is
			// upgraded too; the match is by reference and stops at the first hit.
			for (int i = 0; i < skillIcons.Length; i++)
			{
				if (skillIcons[i].ItemData == skillIcon.ItemData)
				{
					skillIcons[i].ChangeItem(newSkillData);
					break;
				}
			}

			// 技能icon及SkillBag上的資訊改變
			skillWarehouseUI.ChangeItem(skillIcon, newSkillData, false);
		}
		// 移動位置在 掛在插槽上的技能 傳進來的 icon 為 slotManager 之一
		else
		{
			// 技能icon及SkillBag上的資訊改變
			skillWarehouseUI.ChangeItem(learnedSkillIndex, learnedSkillIndex, newSkillData);
			// A slot icon was upgraded: the warehouse cell at the learned-skill index is updated
			// first, then the slot itself.
			skillIcon.ChangeItem(newSkillData);
		}

		// Slot data and attack stats are refreshed in both cases, after the icons hold the new
		// skill.
		slotManager.UpdateUsingSkillData();

		// 更新角色的攻擊資訊
		heroInfoUIController.UpdateAtkDef(curCharacter);
	}

	// ==================================
	// 技能icon的事件
	// 從背包中拖曳到插槽
	protected void DropSkillToSlotEvent(ItemIcon skillFromBag, ItemIcon skillFromSlot)
	{
		// 來源是背包的才會觸發的事件
		if (skillFromBag.itemState == ItemIcon.ItemState.inBag)
		{
			// 更換插座上的icon
			// 隱藏背包上來源的icon
			// 隱藏剩下的sillIcon selected 狀態
			heroInfoUIController.UpdateAtkDef(curCharacter);
			// Only drops that come from the warehouse reach this point; once the slot holds the
			// skill, the repaint greys out the source icon in the warehouse.
			skillFromSlot.ChangeItem(skillFromBag.ItemData);
			SetAllSkillIconState();
			HideSelection();
			SetPlusButton(false);
		}
	}

	// 從插槽中拖曳到背包
	protected void DropSkillToWarehouseEvent(ItemIcon skillFromSlot)
	{
		// The skill goes back into the warehouse cell at its index in the learned list, and the
		// slot is emptied. Slot data is updated before the repaint and the attack refresh.
		int findIndex = FindIndexInSkillBag(skillFromSlot.ItemData);
		skillWarehouseUI.ChangeItem(findIndex, findIndex, skillFromSlot.ItemData);
		skillFromSlot.ChangeToEmpty();
		slotManager.UpdateUsingSkillData();

		SetAllSkillIconState();
		heroInfoUIController.UpdateAtkDef(curCharacter);
	}

	// 在 SkillBag中找到Skill的Index
	private int FindIndexInSkillBag(IItemData skillData)
	{
		// 尋找主動技能
		if (skillData.ItemType == ItemTable.ItemType.ActiveSkill)
		{
			// The returned position in the learned active or passive list is used directly as the
			// warehouse cell index.
			for (int i = 0; i < curCharacter.LearnedActiceSkills.Length; i++)
			{
				if (skillData.ItemID == curCharacter.LearnedActiceSkills[i])
					return i;
			}
		}
		// 尋找被動技能
		else
		{
			for (int i = 0; i < curCharacter.LearnedPassiveSkills.Length; i++)
			{
				if (skillData.ItemID == curCharacter.LearnedPassiveSkills[i])
					return i;
			}
		}

		// If the ID is not found, a warning is logged and cell 0 is used.
		Debug.LogWarning("skill not found in FindIndexInSkillBag()");
		return 0;
	}

	// 兩個插座上的icon換位置
	protected void ChangeSkillWithSlotEvent(ItemIcon skillFromBag, ItemIcon skillFromSlot)
	{
		// Same refresh order as a return to the warehouse: slot content, slot data, repaint, then
		// attack stats.
		skillFromSlot.ChangeItem(skillFromBag.ItemData);
		slotManager.UpdateUsingSkillData();

		SetAllSkillIconState();
		heroInfoUIController.UpdateAtkDef(curCharacter);
	}
}
