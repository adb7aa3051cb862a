/*
 * Adds a plus button to the hero-info menu that upgrades the selected equipment or skill icon.
 * Update runs every frame and drops the selection and disables the button once the icon stops
 * reporting itself selected. A tap compares money with the plus price: with enough money, a
 * confirm dialog from BuildPlusMessage runs PlusEvent, which charges the price and applies the
 * item found by PlusOKID. When money is short, the VersionControl flags and current level choose a
 * notice, a money-store link or a purchase dialog. The purchase path runs ConnectStrenghStore,
 * whose WaitForPaid coroutine polls the static isPaid and applies coins or a free upgrade on
 * success.
 */
using UnityEngine;
using System.Collections;

public class HeroInfoWithPlusMenu : HeroInfoMenuManager
{
	/// <summary>
	/// Shared purchase state read by WaitForPaid: -1 keeps it waiting, 0 is handled as success and
	/// 1 as failure, and both outcomes set it back to -1.
	/// </summary>
	public static int isPaid = -1;
	
	public PlusButton plusButton;
	
	/// <summary>
	/// Icon whose item the plus button acts on; TapPlusEvent, PlusEvent and both message builders
	/// read its ItemData without a null check on the icon itself.
	/// </summary>
	protected ItemIcon selectingIcon;
	protected string outOfMoneyString;
	private string strPlusCost;
	
	//處理離開選單的事件
	protected override void OnDisable()
	{
		// Drops the selection and the strings loaded in InitailzeCustomData so the next opening
		// starts clean.
		base.OnDisable();
		selectingIcon = null;
		outOfMoneyString = null;
		strPlusCost = null;
	}
	
	//負責一些資訊的更新跟畫面控制
	private void Update()
	{
		CheckSelecting();
	}
	
	//初始化一些按鈕事件
	protected override void InitailzeCustomData()
	{
		base.InitailzeCustomData();
		plusButton.plusEvent += TapPlusEvent;
		outOfMoneyString = TextTable.get_UITextByID(25);
		strPlusCost = TextTable.get_UITextByID(48);
	}
	
	
	//Plus button 負責的工作
	
	//開啟的時候，檢查有沒有關閉，有就是被取消選取
	protected void CheckSelecting()
	{
		// Unselecting the icon elsewhere disables the button and forgets it; polled each frame
		// from Update.
		if(selectingIcon != null && !selectingIcon.IsSelecting())
		{
			SetPlusButton(false);
			selectingIcon = null;
		}
	}
	
	//關閉選單後處理沒有選取的方法
	protected void HideSelection()
	{
		if(selectingIcon != null)
		{
			selectingIcon.HideSelected();
		}
	}
	
	//設置button state
	protected void SetPlusButton(bool plusState)
	{
		plusButton.SetButtonEnableState(plusState);
	}
	
	//Button 被點擊後的事件
	protected void TapPlusEvent()
	{

		// Taps while the button is in its disabled state do nothing.
		if(!plusButton.PlusState)
			return;

		// The comparison is strict: with Money 500 and PlusPrice 500 the confirm dialog opens,
		// while with Money 300 the shortfall branch runs.
		if(selectingIcon.ItemData == null)
			return;
		else if(menuDataCenter.Money < selectingIcon.ItemData.PlusPrice)
		{
			
			//判斷目前關卡
			if (LevelLoader.instance.CurrentLevel.Equals("02_Menu_equip"))
			{
				// Only the two exact flag combinations reach the purchase paths; otherwise
				// Ver_BuyGoldSwitch off gives a plain notice, and on offers the money store.
				if (VersionControl.Ver_EnhanceBuyGold && !VersionControl.Ver_UseMoneyToEnhance)
				{
					if(isPaid != -1)
						isPaid = -1;
					// isPaid is reset before the dialog, so a later WaitForPaid waits for a new
					// result rather than reusing an old one.
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(210),
							MessageWindowType.YesNo, ConnectStrenghStore, null, 2, 1);
				}
				else if (!VersionControl.Ver_EnhanceBuyGold && VersionControl.Ver_UseMoneyToEnhance)
				{
					MessageBox.Instance.AddMessage(BuildPlusMessageByItemMall());
				}
				else if (!VersionControl.Ver_BuyGoldSwitch)
				{
					MessageBox.Instance.AddMessage( TextTable.get_UITextByID(206), MessageWindowType.OK, null, null, 2, 1 );
				}
				else
				{
					// On the "02_Menu_equip" level the money store opens through
					// EquipStoreMenuManager; other levels use LevelLoader.Load_MoneyMenu, the only
					// difference between the two branches.
					MessageBox.Instance.AddMessage( outOfMoneyString, MessageWindowType.YesNo, EquipStoreMenuManager.GoToMoneyStore, null, 200, 201  );
				}
			}
			else
			{
				if (VersionControl.Ver_EnhanceBuyGold && !VersionControl.Ver_UseMoneyToEnhance)
				{
					if(isPaid != -1)
						isPaid = -1;
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(210),
							MessageWindowType.YesNo, ConnectStrenghStore, null, 2, 1);
				}
				else if (!VersionControl.Ver_EnhanceBuyGold && VersionControl.Ver_UseMoneyToEnhance)
				{
					MessageBox.Instance.AddMessage(BuildPlusMessageByItemMall());
				}
				else if (!VersionControl.Ver_BuyGoldSwitch)
				{
					MessageBox.Instance.AddMessage( TextTable.get_UITextByID(206), MessageWindowType.OK, null, null, 2, 1 );
				}
				else
				{
					MessageBox.Instance.AddMessage( outOfMoneyString, MessageWindowType.YesNo, LevelLoader.instance.Load_MoneyMenu, null, 200, 201  );
				}
				
			}
			
			
		}
		else
		{
			//存入訊息視窗
			MessageBox.Instance.AddMessage(BuildPlusMessage());
		}
	}
	
	//確認提升的事件
	protected	virtual	void PlusEvent()
	{
		// Money was checked when TapPlusEvent built the dialog and is not checked again here
		// before the price is subtracted.
		menuDataCenter.Money -= selectingIcon.ItemData.PlusPrice;
		MenuSoundManager.instance.PlayMenuSound( MenuSoundType.plus );
		
		IItemData data = null;
		
		// Any item type other than Equip or ActiveSkill is looked up as a passive skill.
		if(selectingIcon.ItemData.ItemType == ItemTable.ItemType.Equip)
		{
			AchievementManager.AddEquip(selectingIcon.ItemData.PlusOKID);
			data = EquipmentTable.get_Equip(selectingIcon.ItemData.PlusOKID);
			UpgradeEquip(selectingIcon, data);
		}
		else if(selectingIcon.ItemData.ItemType == ItemTable.ItemType.ActiveSkill)
		{
			data = ActiveSkillTable.get_ActiveSkill(selectingIcon.ItemData.PlusOKID);
			UpgradeSkill(selectingIcon, data);
		}
		else
		{
			data = PassiveSkillTable.get_PassiveSkill(selectingIcon.ItemData.PlusOKID);
			UpgradeSkill(selectingIcon, data);
		}
		
		// Recomputes the button from the icon after the upgrade; for equipment, the icon now holds
		// the new item set by ChangeItem.
		CheckEnablePlusEvent(selectingIcon);
	}
	
	//可不可以提升。
	protected virtual void CheckEnablePlusEvent(ItemIcon itemIcon)
	{
		// A cleared icon always disables the button.
		if(itemIcon.ItemData == null)
		{
			SetPlusButton(false);
			return;
		}
		
		if(itemIcon.ItemData.EnablePlus)
		{
			SetPlusButton(true);
		}
		else
		{
			SetPlusButton(false);
		}
		
	}
	
	//變更角色佩戴的裝備
	protected virtual void UpgradeEquip(ItemIcon equipIcon, IItemData newEquipData)
	{
		equipIcon.ChangeItem(newEquipData);
		// The icon is swapped first, then the character's worn equipment, then the UI is redrawn
		// from the character.
		curCharacter.ChangeWearingEquip(newEquipData);
		heroInfoUIController.UpdateEquip(curCharacter);
	}
	
	//變更學習到的技能資料
	protected virtual void UpgradeSkill(ItemIcon skillIcon, IItemData newSkillData)
	{
		// Records the icon's current skill data as learned, then refreshes the attack and defense
		// shown for the character.
		curCharacter.RecordLearnedSkill(skillIcon.ItemData, true);
		heroInfoUIController.UpdateAtkDef(curCharacter);
	}
	
	//訊息視窗用
	
	
	protected virtual MessageContent BuildPlusMessage()
	{
		// OK on this dialog runs PlusEvent; No only closes it.
		MessageTitleContent message = new MessageTitleContent();
		message.type = MessageWindowType.YesNo;
		message.pressOK = PlusEvent;
		message.pressNo = null;
		
		System.String str = System.String.Empty;
		
		if(selectingIcon.ItemData.ItemType == ItemTable.ItemType.Equip)
		{
			message.titleString = TextTable.get_UITextByID(66);
			Equipment curEquipment = EquipmentTable.get_Equip(selectingIcon.ItemData.PlusOKID);
			
			Equipment orginal = EquipmentTable.get_Equip( selectingIcon.ItemData.ItemID);
			
			string atkNum = TextTable.get_UITextByID(71);
			string yellow = TextTable.get_UITextByID(72);
			
			string space = TextTable.get_UITextByID(73);
			// A PlusNum of 0 on the result item adds a header naming the old and the new
			// equipment, each wrapped in texts 71 and 72.
			if(curEquipment.PlusNum == 0)
			
				str += TextTable.get_UITextByID(69) + "\n" + 
					atkNum + TextTable.get_EquipTextByID(selectingIcon.ItemData.NameID) + yellow + 
					TextTable.get_UITextByID(70) + 
					atkNum + TextTable.get_EquipTextByID(curEquipment.NameID) + yellow + "\n\n";
			
			// Each stat line shows the current value, text 73, then the upgraded value, and it
			// appears only when the current item has that stat.
			if(selectingIcon.ItemData.AddAttack > 0)
				str += Color.white + TextTable.get_EquipTextByID(1) + " : " + selectingIcon.ItemData.AddAttack.ToString() + space + Color.green + curEquipment.AddAttack + "\n";
	
			if(selectingIcon.ItemData.AddProtect > 0)
				str += Color.white + TextTable.get_EquipTextByID(2) + " : " + selectingIcon.ItemData.AddProtect.ToString() + space + Color.green + curEquipment.AddProtect + "\n";
				
			// Attack speed is stored as a negative value and shown negated: -0.2 now and -0.3
			// after the upgrade display as 0.2 and 0.3.
			if(selectingIcon.ItemData.AddAttackSpeed < 0)
				str += Color.white + TextTable.get_EquipTextByID(3) + " : " + (-1f*selectingIcon.ItemData.AddAttackSpeed).ToString() + space + Color.green + (curEquipment.AddAttackSpeed * -1) + "\n";
	
			if(selectingIcon.ItemData.AddMoveSpeed > 0)
				str += Color.white + TextTable.get_EquipTextByID(4) + " : " + selectingIcon.ItemData.AddMoveSpeed.ToString() + space + Color.green + curEquipment.AddMoveSpeed + "\n";
	
			if(selectingIcon.ItemData.AddCrit > 0)
				str += Color.white + TextTable.get_EquipTextByID(5) + " : " + selectingIcon.ItemData.AddCrit.ToString() + space + Color.green + curEquipment.AddCrit + "\n";
				
			// Money and EXP bonuses are read from the table entry for ItemID, not from the icon's
			// ItemData.
			if(orginal.AddMoney > 0)
				str += Color.white + TextTable.get_EquipTextByID(6) + " : " + orginal.AddMoney.ToString() + space + Color.green + curEquipment.AddMoney + "\n";
				
			if(orginal.AddEXP > 0)
				str += Color.white + TextTable.get_EquipTextByID(7) + " : " + orginal.AddEXP.ToString() + space + Color.green + curEquipment.AddEXP + "\n";
		}
		else
		{
			int[] skillIDs = selectingIcon.ItemData.PlusInfoIDs;
			
			message.titleString = TextTable.get_UITextByID(67);
			
			// Lists every PlusInfoIDs entry except -1, each followed by text 47.
			for(int i = 0; i < skillIDs.Length; ++i)
			{
				if(skillIDs[i] != -1)
					str += Color.white + TextTable.get_SkillTextByID(skillIDs[i])
						+ Color.green + " " + TextTable.get_UITextByID(47) + "\n";
			}

		}
		
		// The price line is always last; the item-mall dialog leaves it out.
		str += Color.white + strPlusCost + Color.yellow + selectingIcon.ItemData.PlusPrice.ToString();
		
		message.firstString = str;
		
		return message;
	}
	
	
	protected virtual void AddCoinWhenStrengthen()
	{
		// Grants a fixed 2500 money after a successful purchase, then saves the player data.
		menuDataCenter.Money += 2500;
		MessageBox.Instance.AddMessage(TextTable.get_UITextByID(214),
				MessageWindowType.OK, null, null, 2, 1);
				
		PlayerData.SavePlayerData();
	}
	
	/// <summary>
	/// Applies the same upgrade as PlusEvent but charges no money, and reports it with text 212 for
	/// equipment or 213 for skills.
	/// </summary>
	protected virtual void StrengthEquipOrSkillByMoney()
	{
		MenuSoundManager.instance.PlayMenuSound (MenuSoundType.plus);
	
		IItemData data = null;
	
		if(selectingIcon.ItemData.ItemType == ItemTable.ItemType.Equip)
		{
			AchievementManager.AddEquip(selectingIcon.ItemData.PlusOKID);
			data = EquipmentTable.get_Equip(selectingIcon.ItemData.PlusOKID);
			UpgradeEquip(selectingIcon, data);
			MessageBox.Instance.AddMessage(TextTable.get_UITextByID(212),
					MessageWindowType.OK, null, null, 2, 1);
		}
		else if(selectingIcon.ItemData.ItemType == ItemTable.ItemType.ActiveSkill)
		{
			data = ActiveSkillTable.get_ActiveSkill(selectingIcon.ItemData.PlusOKID);
			UpgradeSkill(selectingIcon, data);
			MessageBox.Instance.AddMessage(TextTable.get_UITextByID(213),
					MessageWindowType.OK, null, null, 2, 1);
		}
		else
		{
			data = PassiveSkillTable.get_PassiveSkill(selectingIcon.ItemData.PlusOKID);
			UpgradeSkill(selectingIcon, data);
			MessageBox.Instance.AddMessage(TextTable.get_UITextByID(213),
					MessageWindowType.OK, null, null, 2, 1);
		}
	
		CheckEnablePlusEvent(selectingIcon);
	}
	
	protected virtual MessageContent BuildPlusMessageByItemMall()
	{
		// Reset before the purchase dialog so WaitForPaid waits for this purchase's result.
		if(isPaid != -1)
			isPaid = -1;
		
		MessageTitleContent message = new MessageTitleContent();
		message.type = MessageWindowType.YesNo;
		// OK here opens a purchase instead of upgrading; the upgrade happens only after
		// WaitForPaid sees success.
		message.pressOK = ConnectStrenghStore;
		message.pressNo = null;
		
		System.String str = System.String.Empty;
		
		if(selectingIcon.ItemData.ItemType == ItemTable.ItemType.Equip)
		{
			message.titleString = TextTable.get_UITextByID(209);
			Equipment curEquipment = EquipmentTable.get_Equip(selectingIcon.ItemData.PlusOKID);
			
			Equipment orginal = EquipmentTable.get_Equip( selectingIcon.ItemData.ItemID);
			
			string atkNum = TextTable.get_UITextByID(71);
			string yellow = TextTable.get_UITextByID(72);
			
			string space = TextTable.get_UITextByID(73);
			if(curEquipment.PlusNum == 0)
			
				str += TextTable.get_UITextByID(69) + "\n" + 
					atkNum + TextTable.get_EquipTextByID(selectingIcon.ItemData.NameID) + yellow + 
					TextTable.get_UITextByID(70) + 
					atkNum + TextTable.get_EquipTextByID(curEquipment.NameID) + yellow + "\n\n";
			
			if(selectingIcon.ItemData.AddAttack > 0)
				str += Color.white + TextTable.get_EquipTextByID(1) + " : " + selectingIcon.ItemData.AddAttack.ToString() + space + Color.green + curEquipment.AddAttack + "\n";
	
			if(selectingIcon.ItemData.AddProtect > 0)
				str += Color.white + TextTable.get_EquipTextByID(2) + " : " + selectingIcon.ItemData.AddProtect.ToString() + space + Color.green + curEquipment.AddProtect + "\n";
				
			if(selectingIcon.ItemData.AddAttackSpeed < 0)
				str += Color.white + TextTable.get_EquipTextByID(3) + " : " + (-1f*selectingIcon.ItemData.AddAttackSpeed).ToString() + space + Color.green + (curEquipment.AddAttackSpeed * -1) + "\n";
	
			if(selectingIcon.ItemData.AddMoveSpeed > 0)
				str += Color.white + TextTable.get_EquipTextByID(4) + " : " + selectingIcon.ItemData.AddMoveSpeed.ToString() + space + Color.green + curEquipment.AddMoveSpeed + "\n";
	
			if(selectingIcon.ItemData.AddCrit > 0)
				str += Color.white + TextTable.get_EquipTextByID(5) + " : " + selectingIcon.ItemData.AddCrit.ToString() + space + Color.green + curEquipment.AddCrit + "\n";
				
			if(orginal.AddMoney > 0)
				str += Color.white + TextTable.get_EquipTextByID(6) + " : " + orginal.AddMoney.ToString() + space + Color.green + curEquipment.AddMoney + "\n";
				
			if(orginal.AddEXP > 0)
				str += Color.white + TextTable.get_EquipTextByID(7) + " : " + orginal.AddEXP.ToString() + space + Color.green + curEquipment.AddEXP + "\n";
		}
		else
		{
			int[] skillIDs = selectingIcon.ItemData.PlusInfoIDs;
			
			message.titleString = TextTable.get_UITextByID(211);
			
			for(int i = 0; i < skillIDs.Length; ++i)
			{
				if(skillIDs[i] != -1)
					str += Color.white + TextTable.get_SkillTextByID(skillIDs[i])
						+ Color.green + " " + TextTable.get_UITextByID(47) + "\n";
			}

		}
		
		message.firstString = str;
		
		return message;
	}
	
	public void ConnectStrenghStore()
	{
		// Sends the purchase request, then waits for the result; Unity stops the coroutine if this
		// object's GameObject is deactivated.
		FeedBackReceiver.instance.PurchaseMoneyPoint(0, true);
		StartCoroutine(WaitForPaid());
	}
	
	IEnumerator WaitForPaid()
	{
		// Checks once per frame until isPaid becomes 0 or more.
		while(isPaid < 0)
			yield return new WaitForEndOfFrame();
		
		// On success the flags pick the reward; if neither combination matches, nothing is applied
		// and isPaid is still reset.
		if(isPaid == 0)
		{
			if (VersionControl.Ver_EnhanceBuyGold && !VersionControl.Ver_UseMoneyToEnhance)
			{
				AddCoinWhenStrengthen();
			}
			else if (!VersionControl.Ver_EnhanceBuyGold && VersionControl.Ver_UseMoneyToEnhance)
			{
				// StrengthEquipOrSkillByMoney queues its own message, so text 26 appears as a
				// second dialog.
				StrengthEquipOrSkillByMoney();
				MessageBox.Instance.AddMessage(TextTable.get_UITextByID(26),
					MessageWindowType.OK, null, null, 2, 1);
			}
			isPaid = -1;
		}
		else if(isPaid == 1)
		{
			// Failure shows text 105; any value above 1 ends the coroutine with no message and
			// leaves isPaid unchanged.
			MessageBox.Instance.AddMessage(
				TextTable.get_UITextByID(105),
				MessageWindowType.OK, null, null, 2, 1);
			isPaid = -1;
		}

	}
	
}
