/*
 * Runs the hero store: the character list holds only characters not yet bought, and those with
 * HireCondition 2 appear only once CheckEnabeHire passes for their HireProperty stage. Picking a
 * character shows its info with its price; the buy button checks money and queues either a money
 * notice or a confirm whose callback, BuyCharacterEvent, charges the price, registers the
 * character, marks it bought, tells the other menus and removes it from the list. selectingEquip
 * remembers the highlighted equipment icon so the highlight can be cleared when the character
 * changes.
 */
using UnityEngine;

public class HeroStoreMenuManager : HeroInfoMenuManager
{
	/// <summary>
	/// A normal stage is open once PlayerData.passedStage reaches it; for example, stage 5 with
	/// passedStage 4 gives false. A hidden stage is open only when it has been passed.
	/// </summary>
	public static bool CheckEnabeHire(int hireEnableStage)
	{
		if (!SmallMapMenuManager.IsHidenStage(hireEnableStage))
		{
			if (PlayerData.passedStage >= hireEnableStage)
				return true;
		}
		else
		{
			return SmallMapMenuManager.IsPassedHiddenStage(hireEnableStage);
		}

		return false;
	}

	// 購買角色的 Button
	public EventTwoStateButton buyButton;
	// 選取資訊板
	public SelectingInfoBoard selectingInfoBoard;

	// 購買角色 確認訊息
	private string checkBuyString;
	// 錢不夠的訊息
	private string outOfMoneyString;

	// 請注意 HeroInfoMenuManager 的參照所帶來的 selectingEquip 影響
	private ItemIcon selectingEquip;

	// ==================================
	// Override
	protected override void OnDisable()
	{
		base.OnDisable();

		selectingEquip = null;
	}

	// ==================================
	// 初始化
	protected override void InitailzeCustomData()
	{
		base.InitailzeCustomData();

		LinkCharacterSelecting();
		heroInfoUIController.AddEquipSelectedEvent(SelectWearingEquipEvent);

		checkBuyString = TextTable.UITextByID[TEXT_ID.CHECK_BUY_CHARACTER];
		outOfMoneyString = TextTable.UITextByID[TEXT_ID.OUT_OF_MONEY];
		buyButton.myEvent += TapBuyCharacterEvent;

		if (LevelLoader.instance != null)
			LevelLoader.instance.LoadingValue += 0.3f;
	}

	// 外部刷新
	public override void RefreshDataInMenu()
	{
		base.RefreshDataInMenu();

		// An empty store shows the empty-store text and stops the buy button from taking input.
		if (characterMenu.ButtonList.Count == 0)
			SetEmptyCharacterInfo();
	}

	// 讀取當前存檔的角色狀態
	// 只載入未購買的角色
	protected override void CharacterToMenuOnStart()
	{
		foreach (CharacterDataAdapter character in menuDataCenter.CharacterInfo)
		{
			if (!character.BoughtState)
			{
				// Characters with HireCondition 2 are listed only when their hire stage is open;
				// all others that are not bought are listed at once.
				if (character.HireCondition == 2)
				{
					if (CheckEnabeHire(character.HireProperty))
						characterMenu.Add_Character(character);
				}
				else
				{
					characterMenu.Add_Character(character);
				}
			}
		}
	}

	// 回應角色選取改變 即選取不同角色時呼叫
	protected override void UpdateCharacterSelecting()
	{
		CharacterDataAdapter _curCharacter = characterMenu.get_CurCharacterInfo();

		// Reference comparison, so reselecting the same character does nothing. A null selection
		// still passes through when it differs from the current one.
		if (curCharacter == _curCharacter)
			return;

		curCharacter = _curCharacter;

		// The equipment highlight of the previous character is cleared before switching.
		if (selectingEquip != null)
		{
			selectingEquip.HideSelected();
			selectingEquip = null;
		}

		if (curCharacter == null)
			heroInfoUIController.ClearHeroInfo();
		else
		{
			heroInfoUIController.UpdateHeroInfo(curCharacter);
			SelectingInfo info = curCharacter.GetSelectingInfo();
			// The hire price goes into the info's gameMoney field.
			info.gameMoney = curCharacter.Price;
			selectingInfoBoard.SetInfo(info);
		}
	}

	// 設定空角色狀態時的畫面
	private void SetEmptyCharacterInfo()
	{
		SelectingInfo info = new SelectingInfo();
		info.discripText = TextTable.UITextByID[TEXT_ID.EMPTY_STORE];
		selectingInfoBoard.SetInfo(info);
		buyButton.StopInput();
	}

	// ==================================
	// 購買角色的按鈕事件
	protected void TapBuyCharacterEvent()
	{
		// A SelectingID of -1 means nothing is selected.
		if (characterMenu.SelectingID == -1)
			return;

		if (menuDataCenter.Money < characterMenu.get_CurCharacterInfo().Price)
		{
			// When Ver_BuyGoldSwitch is off, only an OK notice is shown; when it is on, a yes/no
			// message whose yes loads the money menu is shown.
			if (!VersionControl.Ver_BuyGoldSwitch)
			{
				MessageBox.Instance.AddMessage(TextTable.UITextByID[TEXT_ID.NO_GORLD_FOR_STORE],
											   MessageWindowType.OK,
											   null,
											   null,
											   (int)TEXT_ID.OK,
											   (int)TEXT_ID.NO);
			}
			else
			{
				MessageBox.Instance.AddMessage(outOfMoneyString,
											   MessageWindowType.YesNo,
											   LevelLoader.instance.Load_MoneyMenu,
											   null,
											   (int)TEXT_ID.SHOP_BUY_MONEY_AND_ASK,
											   (int)TEXT_ID.SHOP_BUY_MONEY);
			}
			return;
		}

		MessageBox.Instance.AddMessage(checkBuyString,
									   MessageWindowType.YesNo,
									   BuyCharacterEvent,
									   null,
									   (int)TEXT_ID.YES,
									   (int)TEXT_ID.NO);
	}

	// 購買角色
	protected void BuyCharacterEvent()
	{
		// 選擇的角色
		CharacterDataAdapter selectingCharacter = characterMenu.get_CurCharacterInfo();

		// 註冊出現過的裝備到成就篇
		for (int equipIdx = 0; equipIdx < selectingCharacter.wearingEquipData.Length; equipIdx++)
		{
			// Each non-empty worn equipment slot is registered with the achievement checks.
			if (selectingCharacter.wearingEquipData[equipIdx] != null)
				AchievementManager.AddEquipCheck(selectingCharacter.wearingEquipData[equipIdx].ItemID);
		}

		// 計算購買後的金錢
		menuDataCenter.Money -= selectingCharacter.Price;
		MenuSoundManager.instance.PlayMenuSound(MenuSoundType.hire);

		// 呼叫角色本身的加入PC中的方法
		selectingCharacter.RegisterToPCList();
		// 轉換狀態
		selectingCharacter.BoughtState = true;
		// 記錄角色名稱 供提示用
		int selectingCharacterNameID = selectingCharacter.characterData.nameID;
		// 將已購買的角色加入teamSetMenuManager的menu裡對應的位置
		menuDataCenter.TellOtherMenuAddCharacter(selectingCharacter.infoIndex);

		// 移除目前選擇的角色
		characterMenu.RemoveCurCharacter();

		// 若全部角色都已購買 則MENU 顯示提示訊息
		if (characterMenu.ButtonList.Count == 0)
		{
			SelectingInfo info = new SelectingInfo();
			info.discripText = TextTable.CharacterTextByID[selectingCharacterNameID] + TextTable.UITextByID[TEXT_ID.HAD_BEEN_BOUGHT];
			selectingInfoBoard.SetInfo(info);
		}

		// Selection is reset after the removal so the list does not point at the bought character.
		characterMenu.ResetSelecting();
	}

	// 選到右側的裝備欄 目前沒有直接操作到 ItemIcon 因此能用 selectingEquip 繼續
	public void SelectWearingEquipEvent(ItemIcon equipIcon)
	{
		if (equipIcon.ItemData == null)
			selectingInfoBoard.HideAll();
		else
		{
			// Only an equipment icon with data is remembered for later unhighlighting.
			selectingEquip = equipIcon;
			selectingInfoBoard.SetInfo(equipIcon.ItemData.GetSelectingInfo());
		}
	}
}
