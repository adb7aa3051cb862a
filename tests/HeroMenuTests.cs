/*
 * Drives the hero store, team, skill and hero-info menus, the achievement and options menus and
 * the skill-menu tutorial through the game's own code, with one scenario per test. Each test boots
 * the game and reads save slot 1. A Slot closure then sets money, passed stage, tutorial states
 * and extra heroes, EnterMenus runs the menu data scene, and LoadScene builds the wanted menu
 * scene's objects by hand once the engine reports that scene loaded. Input comes from Press, Tap,
 * drag-drops and MessageBox answers, with UnityHost frames run between them so menus and tutorial
 * steps advance. The assertions read player data, widget text and enable state, and check that
 * UnityHost logged no errors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameTest.MenuScene;

/// <summary>The hero menus (hire, team, skills, hero info), achievements, options and menu tutorials.</summary>
public class HeroMenuTests : GameTest
{
    /// <summary>
    /// Starting with 2000 gold, buying the only hero on offer (chaId 1) leaves 500, so that hero
    /// costs 1500. The hero is appended to PCList and put in the first free team place, index 2.
    /// </summary>
    [Fact]
    public void HeroStoreHiresAHeroForGoldAndTheHeroJoinsTheTeam()
    {
        // OpenHeroMenu already waited for the three menus to finish initializing; the loading
        // cover must also be hidden before input is given.
        HeroScene s = EnterHeroMenu(Slot(2000));
        Assert.True(LevelLoader.instance.loading.IsHidden());
        Assert.Equal(new[] { 1 }, ChaIds(s.store.characterMenu));

        // The buy button only asks. The purchase happens when the box is answered OK.
        Press(s.store.buyButton);
        Assert.Equal(TextTable.UITextByID[TEXT_ID.CHECK_BUY_CHARACTER], MessageBox.Instance.GetMessage(0).firstString);
        MessageBox.Instance.Set_OK();
        // One frame lets the store, team and skill menus react to the new hero before their state
        // is read.
        UnityHost.Frame();

        // PCList is in hire order: knight 0, priest 9, then the new hero. While the team is
        // unchanged, the skill menu lists the same order.
        Assert.Equal(500, PlayerData.money);
        Assert.Equal(new[] { 0, 9, 1 }, PlayerData.PCList.ConvertAll(pc => pc.ChaID).ToArray());
        Assert.Empty(s.store.characterMenu.ButtonList);
        Assert.Equal(1, s.team.dropTargets[2].curCharacterInfo.characterData.chaId);
        Assert.Contains(TextTable.UITextByID[TEXT_ID.HAD_BEEN_BOUGHT], s.store.selectingInfoBoard.discripText.Text);
        Assert.Equal(new[] { 0, 9, 1 }, ChaIds(s.skill.characterMenu));

        // Back to the store later: it is empty and can't be used.
        Press(s.subMenus.subMenuIcons[1]);
        // Switching to the team menu and back reopens the store with nothing left to sell, so the
        // buy button is disabled.
        Press(s.subMenus.subMenuIcons[0]);
        Assert.Equal(TextTable.UITextByID[TEXT_ID.EMPTY_STORE], s.store.selectingInfoBoard.discripText.Text);
        Assert.False(s.store.buyButton.IsEnableControl);

        // Leaving the menus saves the new hero and team; opened again, the menus keep them.
        BackToMainMenu();
        // PlayerData.team holds PCList indices, with -1 for a free place, so {0, 1, 2, -1} puts
        // PCList[2], the new hero, third.
        Assert.Equal(new[] { 0, 1, 2, -1 }, PlayerData.team);
        // OpenHeroMenu builds new scene objects, so what they show comes from the kept data and
        // not from the old widgets.
        s = OpenHeroMenu();
        Assert.Empty(s.store.characterMenu.ButtonList);
        Assert.Equal(1, s.team.dropTargets[2].curCharacterInfo.characterData.chaId);
        // Reading slot 1 again from disk checks the saved file itself, not only the values still
        // in memory.
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(new[] { 0, 9, 1 }, PlayerData.PCList.ConvertAll(pc => pc.ChaID).ToArray());
        Assert.Equal(500, PlayerData.money);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// With 2000 gold and stage 103 passed, the store offers two heroes. The second costs 3000,
    /// more than the player holds.
    /// </summary>
    [Fact]
    public void HeroStoreOffersHeroesByHireConditionAndRefusesWithoutEnoughGold()
    {
        HeroScene s = EnterHeroMenu(Slot(2000, 103));
        // The thief is always for hire, the archer once stage 103 is passed; the magician (105) and the story heroes (hidden stage) are not.
        Assert.Equal(new[] { 1, 2 }, ChaIds(s.store.characterMenu));

        // A tap selects the hero in the list. One frame is needed before curCharacter and the
        // price text follow it.
        Tap(s.store.characterMenu.ButtonList[1]);
        UnityHost.Frame();
        Assert.Equal(2, s.store.curCharacter.characterData.chaId);
        Assert.EndsWith("3000", s.store.selectingInfoBoard.moneyText.Text);

        // Not enough gold: the offer to buy gold, and no hero.
        Press(s.store.buyButton);
        Assert.Equal(TextTable.UITextByID[TEXT_ID.OUT_OF_MONEY], MessageBox.Instance.GetMessage(0).firstString);
        // Set_No declines the offer to buy gold, so money and PCList stay as they were.
        MessageBox.Instance.Set_No();
        Assert.Equal(2000, PlayerData.money);
        Assert.Equal(2, PlayerData.PCList.Count);

        // Enough gold but the purchase is declined: nothing changes.
        Tap(s.store.characterMenu.ButtonList[0]);
        UnityHost.Frame();
        // Hero 1 costs 1500, within the 2000 held, so this box is the purchase confirmation.
        // Declining it keeps both heroes on offer and team place 2 empty.
        Press(s.store.buyButton);
        MessageBox.Instance.Set_No();
        Assert.Equal(2000, PlayerData.money);
        Assert.Equal(2, s.store.characterMenu.ButtonList.Count);
        Assert.True(s.team.dropTargets[2].IsEmpty);

        // Accepting the offer to buy gold opens the gold store.
        Tap(s.store.characterMenu.ButtonList[1]);
        UnityHost.Frame();
        Press(s.store.buyButton);
        MessageBox.Instance.Set_OK();
        // Accepting the out-of-money box leaves the hero menu for the equipment menu scene within
        // ten frames, with LevelLoader set to open sub-menu 2 there.
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.equipMenuSceneName, 10));
        Assert.Equal(2, LevelLoader.instance.defaultSubMenuID);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TeamTakesUpToFourHeroesAndKeepsTheLastOne()
    {
        // Hire(1, 2, 3) adds three heroes to the knight and priest of a new game, so the team list
        // offers chaIds 1, 2 and 3.
        HeroScene s = EnterHeroMenu(Slot(0, more: () => Hire(1, 2, 3)));
        TeamSetMenuManager team = s.team;
        Assert.Equal(new[] { 1, 2, 3 }, ChaIds(team.characterMenu));
        // Place 0 holds a hero and place 2 is free, so their buttons show different texts: 49 on
        // an occupied place and 50 on a free one, as the later steps bear out.
        Assert.Equal(TextTable.get_UITextByID(49), team.leaveTeamButtons[0].inOutText.Text);
        Assert.Equal(TextTable.get_UITextByID(50), team.leaveTeamButtons[2].inOutText.Text);

        // The "add" button puts the selected hero in its place; a tap on a hero of the list puts it in the first free place.
        Tap(team.leaveTeamButtons[3]);
        // The add button of place 3 took the hero selected in the list, its first button, chaId 1.
        UnityHost.Frame();
        Assert.Equal(1, team.dropTargets[3].curCharacterInfo.characterData.chaId);
        Tap(team.characterMenu.ButtonList[0]);
        UnityHost.Frame();
        // The first free place was 2, since places 0 and 1 hold the knight and priest, and the
        // hired hero leaves the list.
        Assert.Equal(2, team.dropTargets[2].curCharacterInfo.characterData.chaId);
        Assert.Equal(new[] { 3 }, ChaIds(team.characterMenu));

        // Four at most: the fifth stays out.
        Tap(team.characterMenu.ButtonList[0]);
        // All four places are filled, so the tap changes nothing and chaId 3 stays in the list.
        UnityHost.Frame();
        Assert.Equal(new[] { 3 }, ChaIds(team.characterMenu));

        // Members leave, but the last one stays.
        for (int i = 0; i < 3; i++)
        {
            // Places 0, 1 and 2 are emptied one by one, with a frame after each to apply it.
            Tap(team.leaveTeamButtons[i]);
            UnityHost.Frame();
        }
        // CurCharInfoIndex -1 marks an empty place. Only chaId 1 remains, still in place 3: places
        // are not packed while the menu is open.
        Assert.Equal(new[] { -1, -1, -1, 1 }, Array.ConvertAll(team.dropTargets, t => t.CurCharInfoIndex == -1 ? -1 : t.curCharacterInfo.characterData.chaId));
        // Removing the last member is refused with a message box, and the place keeps its hero.
        Tap(team.leaveTeamButtons[3]);
        UnityHost.Frame();
        Assert.False(team.dropTargets[3].IsEmpty);
        Assert.Equal(TextTable.UITextByID[TEXT_ID.LEADER_CANNOT_LEAVE], MessageBox.Instance.GetMessage(0).firstString);
        MessageBox.Instance.Set_OK();
        // Place 0, now free, shows the text that place 2 showed at the start, when it was free.
        Assert.Equal(TextTable.get_UITextByID(50), team.leaveTeamButtons[0].inOutText.Text);

        // Leaving the menu saves the team, packed to the front.
        BackToMainMenu();
        // On leaving, the lone member moves to the front. PCList is knight 0, priest 9, then 1, 2
        // and 3, so index 2 is chaId 1, as the next assert checks.
        Assert.Equal(new[] { 2, -1, -1, -1 }, PlayerData.team);
        Assert.Equal(1, PlayerData.PCList[PlayerData.team[0]].ChaID);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SkillMenuListsTheHeroesInTheNewTeamOrder()
    {
        // The new game's team is the knight and the priest. The skill menu lists team members
        // first, then the hired thief (1) and archer (2).
        HeroScene s = EnterHeroMenu(Slot(0, more: () => Hire(1, 2)));
        Assert.Equal(new[] { 0, 9, 1, 2 }, ChaIds(s.skill.characterMenu));

        // The knight leaves, the thief and the archer join: thief, priest, archer.
        Tap(s.team.leaveTeamButtons[0]);
        // Place 0 is freed. Each of the next two taps on the list's first button fills the first
        // free place: the thief goes to place 0 and the archer to place 2.
        UnityHost.Frame();
        Tap(s.team.characterMenu.ButtonList[0]);
        UnityHost.Frame();
        Tap(s.team.characterMenu.ButtonList[0]);
        UnityHost.Frame();
        Assert.Equal(new[] { 0 }, ChaIds(s.team.characterMenu));

        // Opening the skill menu rebuilds its list in the new team order, with the knight, now
        // outside the team, last. It selects the first hero, whose attack text reads 39.
        Press(s.subMenus.subMenuIcons[2]);
        UnityHost.Frame();
        Assert.Equal(new[] { 1, 9, 2, 0 }, ChaIds(s.skill.characterMenu));
        Assert.Equal(1, s.skill.curCharacter.characterData.chaId);
        Assert.Equal("39", s.skill.heroInfoUIController.attackValueText.Text);

        BackToMainMenu();
        // Saved as PCList indices: thief 2, priest 1, archer 3, then a free place.
        Assert.Equal(new[] { 2, 1, 3, -1 }, PlayerData.team);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SkillMenuLearnsEquipsAndUpgradesASkillForGold()
    {
        // 3000 gold pays for learning one passive skill (1000) and for one upgrade (1000).
        HeroScene s = EnterHeroMenu(Slot(3000));
        HeroSkillMenuManager skill = s.skill;
        PC knight = PlayerData.PCList[0];
        Assert.Equal(0, skill.curCharacter.characterData.chaId);

        // Learn: the knight's second passive skill, for 1000 gold; it goes to a free slot.
        Press(skill.skillWarehouseUI.buttonPageMenu.Pages[1]);
        // Pressing an unlearned skill asks to buy it. Once paid, it joins LearnedPassiveSkills and
        // fills the first free passive slot, index 1, after the skill the knight already wears in
        // slot 0.
        ItemIcon learning = WarehouseIcon(skill, 100100);
        Press(learning);
        Assert.Equal(TextTable.UITextByID[TEXT_ID.CHECK_BUY], MessageBox.Instance.GetMessage(0).firstString);
        MessageBox.Instance.Set_OK();
        Assert.Equal(2000, PlayerData.money);
        Assert.Contains(100100, knight.LearnedPassiveSkills);
        Assert.Equal(new[] { 100000, 100100, -1 }, knight.PassiveSkills);
        Assert.Equal(100100, skill.slotManager.Icons[1].ItemData.ItemID);

        // Equip: an active skill dragged from the warehouse to a slot.
        Press(skill.skillWarehouseUI.buttonPageMenu.Pages[0]);
        ItemIcon rage = WarehouseIcon(skill, 200);
        Press(rage);
        // DragDrop on the slot icon's ItemSlotDropBoard equips the dragged skill into
        // ActiveSkills[0] and refreshes the slot icon.
        rage.DragControl.dragButton.Button.DragDrop(skill.slotManager.Icons[0].GetComponentInChildren<ItemSlotDropBoard>().gameObject);
        Assert.Equal(200, knight.ActiveSkills[0]);
        Assert.Equal(200, skill.slotManager.Icons[0].ItemData.ItemID);

        // Upgrade: the equipped skill, for its plus price.
        Press(skill.slotManager.Icons[0]);
        // PlusState true means the pressed skill has a next level that the plus button can buy.
        Assert.True(skill.plusButton.PlusState);
        Press(skill.plusButton);
        MessageBox.Instance.Set_OK();
        Assert.Equal(1000, PlayerData.money);
        // 2000 - 1000 = 1000. The upgrade replaces 200 with 201 in the equipped slot and in the
        // learned list, and the warehouse then shows 201 in place of 200.
        Assert.Equal(201, knight.ActiveSkills[0]);
        Assert.Contains(201, knight.LearnedActiveSkills);
        Assert.DoesNotContain(200, knight.LearnedActiveSkills);
        Assert.Equal(201, skill.slotManager.Icons[0].ItemData.ItemID);
        Assert.Equal(201, WarehouseIcon(skill, 201).ItemData.ItemID);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SkillInfoPagesShowTheCooldownShortenedByTheHerosPassiveSkill()
    {
        // 1500 gold pays exactly for one upgrade of the magician's skill. Hire(3) puts the
        // magician third in the skill list, after the knight and the priest.
        HeroScene s = EnterHeroMenu(Slot(1500, more: () => Hire(3)));
        SelectingInfoBoard board = s.skill.selectingInfoBoard;

        // The knight's war cry: 20 s.
        Press(WarehouseIcon(s.skill, 200));
        Assert.Equal(TextTable.get_SkillTextByID(ActiveSkillTable.get_ActiveSkill(200).nameID), board.nameText.Text);
        Assert.False(board.pageButton.IsHiden);
        Press(board.pageButton);
        Assert.Equal(TextTable.get_UITextByID(60) + " : 20", board.propertyTexts[0].Text);

        // The magician's meteor rain: 25 s, 3 s less with the magician's passive skill; its upgrade price.
        Tap(s.skill.characterMenu.ButtonList[2]);
        UnityHost.Frame();
        Assert.Equal(3, s.skill.curCharacter.characterData.chaId);
        Press(WarehouseIcon(s.skill, 1000));
        Assert.EndsWith("1500", board.plusMoneyText.Text);
        Press(board.pageButton);
        // 25 - 3 = 22 for the magician, while the knight's war cry above stays at 20, its full
        // value.
        Assert.Equal(TextTable.get_UITextByID(60) + " : 22", board.propertyTexts[0].Text);
        // A second press of pageButton turns back to the name page.
        Press(board.pageButton);
        Assert.Equal(TextTable.get_SkillTextByID(ActiveSkillTable.get_ActiveSkill(1000).nameID), board.nameText.Text);

        // Upgraded, Meteor Rain Lv2: 22 s, 3 s less too.
        Press(s.skill.plusButton);
        MessageBox.Instance.Set_OK();
        // The upgraded skill 1001 is a new warehouse icon and must be pressed again: its 22 s less
        // 3 gives 19.
        Press(WarehouseIcon(s.skill, 1001));
        Press(board.pageButton);
        Assert.Equal(TextTable.get_UITextByID(60) + " : 19", board.propertyTexts[0].Text);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SkillMenuRefusesUnpaidOrTopSkillsAndUnequipsASkillDraggedBack()
    {
        // 500 gold is less than the 1000 needed to learn 100100 and less than the upgrade price of
        // the knight's worn passive skill.
        HeroScene s = EnterHeroMenu(Slot(500));
        HeroSkillMenuManager skill = s.skill;
        PC knight = PlayerData.PCList[0];
        Press(skill.skillWarehouseUI.buttonPageMenu.Pages[1]);

        // Learning for more gold than the player has.
        Press(WarehouseIcon(skill, 100100));
        Assert.Equal(TextTable.UITextByID[TEXT_ID.OUT_OF_MONEY], MessageBox.Instance.GetMessage(0).firstString);
        MessageBox.Instance.Set_OK();
        Assert.DoesNotContain(100100, knight.LearnedPassiveSkills);
        Assert.Null(skill.slotManager.Icons[1].ItemData);

        // Upgrading for more gold than the player has: the offer to buy gold, declined.
        ItemIcon basic = WarehouseIcon(skill, 100000);
        // 100000 is the knight's worn passive skill. It has a next level, but 500 gold can't pay
        // for it.
        Press(basic);
        Assert.True(skill.plusButton.PlusState);
        Press(skill.plusButton);
        Assert.Equal(TextTable.UITextByID[TEXT_ID.OUT_OF_MONEY], MessageBox.Instance.GetMessage(0).firstString);
        // Set_No declines the offer to buy gold, so the skill stays at 100000 and the money at
        // 500.
        MessageBox.Instance.Set_No();
        Assert.Equal(100000, knight.PassiveSkills[0]);
        Assert.Equal(500, PlayerData.money);

        // A skill in a slot can't be dragged again; dragged back from its slot, it is unequipped.
        Assert.False(basic.DragControl.PermitDrag);
        ItemIcon slot = skill.slotManager.Icons[0];
        Press(slot);
        // skillDropBoard takes skills only from icons in the inSlot state. The drop sets the
        // passive slot to -1, empties the slot icon and lets the warehouse icon be dragged again.
        slot.DragControl.dragButton.Button.DragDrop(skill.skillDropBoard.gameObject);
        Assert.Equal(-1, knight.PassiveSkills[0]);
        Assert.Null(slot.ItemData);
        Assert.True(WarehouseIcon(skill, 100000).DragControl.PermitDrag);

        // Another hero's skills; a skill at its top level can't be upgraded.
        Tap(skill.characterMenu.ButtonList[1]);
        UnityHost.Frame();
        Assert.Equal(9, skill.curCharacter.characterData.chaId);
        Press(skill.skillWarehouseUI.buttonPageMenu.Pages[0]);
        // The priest's skill 1300 is at its top level: PlusState is false, and pressing plus opens
        // no message and spends nothing.
        Press(WarehouseIcon(skill, 1300));
        Assert.False(skill.plusButton.PlusState);
        Press(skill.plusButton);
        Assert.Equal(0, MessageBox.Instance.MessageCount);
        Assert.Equal(500, PlayerData.money);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void HeroInfoShowsStatsFromLevelAndEquipmentAndUpgradesTheWornWeapon()
    {
        // Level 10 is set in prepare, before the menu data is built, so the stats are computed
        // from it. The sword upgrade later costs 500 of the 600 gold.
        HeroScene s = EnterHeroMenu(Slot(600, more: () => PlayerData.PCList[0].Level = 10));
        HeroInfoUIController info = s.skill.heroInfoUIController;
        // Knight, level 10: attack 30 + 10 x 3 + sword 10, defence 12 + 10 x 1 + armour 5 + gloves 2; HP (320 + 10 x 25) x 1.1.
        Assert.Equal(new[] { "10", "70", "29" }, new[] { info.lvText.Text, info.attackValueText.Text, info.protectValueText.Text });
        Assert.Equal(627f, s.skill.curCharacter.HP, 3);
        // Equipment place 0 holds the worn weapon, sword 1000, which is upgraded below.
        Assert.Equal(1000, info.equipIconManager.Icons[0].ItemData.ItemID);

        Tap(s.skill.characterMenu.ButtonList[1]);
        UnityHost.Frame();
        // Priest, level 1: 18 + 3 + staff 7; 8 + 1 + robe 3 + gloves 2.
        Assert.Equal(new[] { "1", "28", "14" }, new[] { info.lvText.Text, info.attackValueText.Text, info.protectValueText.Text });
        Assert.Equal(265f, s.skill.curCharacter.HP, 3);

        // The worn sword upgraded for 500 gold: sword+1 (16).
        Tap(s.skill.characterMenu.ButtonList[0]);
        UnityHost.Frame();
        // Pressing the worn weapon shows its upgrade price, 500, on the info board.
        Press(info.equipIconManager.Icons[0]);
        Assert.EndsWith("500", s.skill.selectingInfoBoard.plusMoneyText.Text);
        Press(s.skill.plusButton);
        MessageBox.Instance.Set_OK();
        // 600 - 500 = 100. The sword becomes 1001, and attack is 30 + 30 + 16 = 76. Sword+1 can't
        // be upgraded further, and AchievementManager.weapon records 1000.
        Assert.Equal(100, PlayerData.money);
        Assert.Equal(1001, PlayerData.PCList[0].EquipID[0]);
        Assert.Equal(1001, info.equipIconManager.Icons[0].ItemData.ItemID);
        Assert.Equal("76", info.attackValueText.Text);
        Assert.False(s.skill.plusButton.PlusState);
        Assert.Contains(1000, AchievementManager.weapon);

        // An empty equipment place has nothing to upgrade.
        Press(info.equipIconManager.Icons[3]);
        // Place 3 holds no item, so the plus button stays off.
        Assert.False(s.skill.plusButton.PlusState);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AchievementMenuListsDoneAchievementsFirstAndGivesTheirRewards()
    {
        // Both starting heroes' levels and the stage time are set before the menus load. Entering
        // the achievement menu is enough for the rewards to be paid, as the money check below
        // shows.
        AchievementMenu menu = EnterAchievementMenu(Slot(300, 105, more: () =>
        {
            PlayerData.PCList[1].Level = PlayerData.PCList[0].Level = 10;
            AchievementManager.passedStageTime = 60f; // the stage just won, in 60 s
        }));
        List<AchievementButton> buttons = AchievementButtons(menu);
        // Every achievement known to AchievementLoader gets exactly one button.
        Assert.Equal(AchievementLoader.DataCount, buttons.Count);

        // Stage 105 passed (10001, 1000 gold), won in 60 s (10007, stage 103 within 120 s: 300 gold)
        // and two heroes at level 10 (10006, a sword): done, listed first.
        int[] done = { 10001, 10007, 10006 };
        // The first three buttons must be exactly the done ones, in any order among themselves:
        // white text, an icon frame one past intIconID, and a share handler. Every other button is
        // gray, shows intIconID and has no handler.
        for (int i = 0; i < buttons.Count; i++)
        {
            AchievementData data = AchievementDataOf(buttons[i]);
            bool isDone = i < done.Length;
            Assert.Equal(isDone, Array.IndexOf(done, data.intID) >= 0);
            Assert.Equal(isDone ? Color.white : Color.gray, buttons[i].achieveText.Color);
            Assert.Equal(isDone ? data.intIconID + 1 : data.intIconID, buttons[i].superIconSprite.GetComponentInChildren<PackedSprite>().curFrame);
            Assert.Equal(isDone, buttons[i].shareButton.myEvent != null);
        }
        // 300 + 1000 + 300 = 1600 gold. Item 1010, the level achievement's reward, is in the bag.
        Assert.Equal(1600, PlayerData.money);
        Assert.Contains(1010, PlayerData.itemBag);
        // The window shows the first new achievement, 10001, with its reward text after UI text
        // 58.
        Assert.True(GUIAchievement.IsShowing);
        Assert.Equal(TextTable.get_AchievementTextByID(10001), GUIAchievement.control.achString.Text);
        Assert.Equal(TextTable.get_UITextByID(58) + TextTable.get_AchievementTextByID(AchievementLoader.GetData(10001).intRewardTextID), GUIAchievement.control.rewardString.Text);

        // The info board shows the selected one.
        Assert.Equal(TextTable.get_AchievementTextByID(10001), menu.selectingInfoBoard.nameText.Text);
        // Button 4 is not done. The board shows its description right after the tap, with no frame
        // run.
        Tap(buttons[4]);
        Assert.Equal(TextTable.get_AchievementTextByID(AchievementDataOf(buttons[4]).intDesID), menu.selectingInfoBoard.discripText.Text);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AchievementWindowStepsThroughNewOnesAndSavesThemWhichAreNotRewardedTwice()
    {
        // Without passedStageTime, only 10001 and 10006 are done, so the window holds two entries.
        EnterAchievementMenu(Slot(300, 105, more: () => PlayerData.PCList[1].Level = PlayerData.PCList[0].Level = 10));
        // The window's ButtonCancel holds the "next" UIButton. Each tap, followed by a frame,
        // moves on; after the last entry the window closes and newAchievement is emptied.
        UIButton next = GUIAchievement.control.GetComponentInChildren<ButtonCancel>().GetComponent<UIButton>();
        Tap(next);
        UnityHost.Frame();
        Assert.Equal(TextTable.get_AchievementTextByID(10006), GUIAchievement.control.achString.Text);
        Tap(next);
        UnityHost.Frame();
        Assert.False(GUIAchievement.IsShowing);
        Assert.Empty(AchievementManager.newAchievement);

        // Closing the window saved the game: at the next start they are still done, not rewarded again and not shown as new.
        Restart();
        // A null prepare leaves slot 1 exactly as it was saved.
        AchievementMenu menu = EnterAchievementMenu(null);
        // 300 + 1000 = 1300: no reward was paid a second time, and two achievements are stored.
        Assert.Equal(1300, PlayerData.money);
        Assert.Equal(2, AchievementManager.playerAchievement.Count);
        Assert.False(GUIAchievement.IsShowing);
        AchievementButton first = AchievementButtons(menu)[0];
        Assert.Equal(10001, AchievementDataOf(first).intID);
        Assert.Equal(Color.white, first.achieveText.Color);

        // Sharing a done one shows its window again; "next" closes it.
        Press(first.shareButton);
        Assert.True(GUIAchievement.IsShowing);
        Assert.Equal(TextTable.get_AchievementTextByID(10001), GUIAchievement.control.achString.Text);
        // The "next" button is looked up again on the window that is now showing, rather than
        // through the earlier reference.
        Tap(next = GUIAchievement.control.GetComponentInChildren<ButtonCancel>().GetComponent<UIButton>());
        UnityHost.Frame();
        Assert.False(GUIAchievement.IsShowing);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void OptionsMenuChangesLanguageMusicAndSoundAndSavesThem()
    {
        // A new game starts in English, with music and sound on.
        SystemMenuManager menu = EnterOptionsMenu();
        Assert.True(menu.englishButton.IsSelecting());
        Assert.True(menu.openMusicButton.IsSelecting());
        Assert.True(menu.openVolumnButton.IsSelecting());

        // A tap selects one button of a two-state group and deselects its partner. Each choice
        // reaches LanguageManager and SystemData at once.
        Tap(menu.chineseButton);
        Tap(menu.closeMusicButton);
        Tap(menu.closeVolumnButton);
        Assert.False(menu.englishButton.IsSelecting());
        Assert.Equal(LanguageManager.Language.Chinese, LanguageManager.instance.CurLanguage);
        Assert.Equal((int)LanguageManager.Language.Chinese, SystemData.languageID);
        Assert.False(SystemData.isBGMEnable);
        Assert.False(SystemData.isSoundEnable);

        // The Restart below checks that these choices were kept.
        BackToMainMenu();
        Assert.Empty(UnityHost.Errors);

        Restart();
        // Booting again on the same data folder brings back Chinese, with TextTable.tempCountry at
        // 1, and music and sound off.
        Boot();
        Assert.Equal(LanguageManager.Language.Chinese, LanguageManager.instance.CurLanguage);
        Assert.Equal(1, TextTable.tempCountry);
        Assert.False(SystemData.isBGMEnable);
        Assert.False(SystemData.isSoundEnable);
    }

    [Fact]
    public void SkillTutorialStepsThroughAndLocksAllButtonsButTheOneItPointsAt()
    {
        // With skill tutorial state -1, opening the skill menu starts the tutorial; it becomes
        // Working, as asserted below.
        HeroScene s = EnterHeroMenu(Slot(0, 0, 1, -1));
        GameObject tutorial = NewSkillTutorialPrefab();
        // The checker built in BuildHeroScene names SkillTutorial, and the prefab is served at
        // this resource path for it.
        UnityHost.SetResource("GamePrefab/Menu/Tutorial/SkillTutorial", tutorial);
        SkillMenuFacade skillMenu = s.facade.skillMenu;

        // Opening the skill menu starts the tutorial: first a touch on the screen.
        Press(s.subMenus.subMenuIcons[2]);
        Assert.Equal((int)TutorialChecker.TutorialCompletState.Working, PlayerData.tutorialCompleteState[1]);
        // The touch step is enabled only after the tutorial has run up to it, some frames after
        // SkillTutorial(Clone) appears.
        Assert.True(UnityHost.RunUntil(() => GameObject.Find("SkillTutorial(Clone)/00_Touch").GetComponent<TouchScreenStep>().enabled, 30));
        TouchScreenStep touch = GameObject.Find("SkillTutorial(Clone)/00_Touch").GetComponent<TouchScreenStep>();
        Assert.Equal(TextTable.get_UITextByID(60), skillMenu.InfoBoard.tutorialText.Text);
        // Pressing the screen-wide block button completes the touch step, and two frames start the
        // next step.
        Press(touch.blockButton);
        UnityHost.RunFrames(2);

        // Then "press the first skill": everything is locked but that icon.
        IMenuButton goal = skillMenu.BagIcons[0];
        // Others gathers every button of the listed groups except the goal. The goal must be
        // enabled and every other button disabled.
        Assert.True(Enabled(goal));
        Assert.All(Others(goal, skillMenu.BagIcons, skillMenu.SkillSlots, skillMenu.WearingEquips, skillMenu.BagPages, s.facade.SubMenuButton,
            new[] { skillMenu.PlusButton, skillMenu.GoToMainButton }), b => Assert.False(Enabled(b)));
        Assert.Equal(TextTable.get_UITextByID(61), skillMenu.InfoBoard.tutorialText.Text);
        // Presses on a locked slot and on the plus button have no effect: slot 1 is not selected
        // afterwards.
        Press((BaseButton)skillMenu.SkillSlots[1]);
        Press(s.skill.plusButton);
        Assert.False(((ItemIcon)skillMenu.SkillSlots[1]).IsSelecting());
        Press((BaseButton)goal);
        UnityHost.RunFrames(2);

        // Then "drag it to the first slot": the icon and the slot are open.
        IMenuButton slot = skillMenu.SkillSlots[0];
        // The drag step opens its start icon, bag icon 0, and its goal, slot 0. Slot 1 stays
        // locked.
        Assert.True(Enabled(goal) && Enabled(slot));
        Assert.False(Enabled(skillMenu.SkillSlots[1]));
        ItemIcon rage = (ItemIcon)goal;
        // The drop gives slot 0 data, which completes the havingData step. The end step then
        // finishes the tutorial and removes it within three frames.
        rage.DragControl.dragButton.Button.DragDrop(((ItemIcon)slot).GetComponentInChildren<ItemSlotDropBoard>().gameObject);
        UnityHost.RunFrames(3);

        // The end: the tutorial is finished and removed, and every button is open again.
        Assert.Equal(200, PlayerData.PCList[0].ActiveSkills[0]);
        Assert.Equal((int)TutorialChecker.TutorialCompletState.Finished, PlayerData.tutorialCompleteState[1]);
        Assert.Null(GameObject.Find("SkillTutorial(Clone)"));
        // A null "one" excludes no button, so all buttons of the groups are checked and must be
        // enabled again.
        Assert.All(Others(null, skillMenu.BagIcons, skillMenu.SkillSlots, skillMenu.WearingEquips, skillMenu.BagPages, s.facade.SubMenuButton,
            new[] { skillMenu.PlusButton, skillMenu.GoToMainButton }), b => Assert.True(Enabled(b)));
        Assert.False(s.skill.selectingInfoBoard.LockInTutorialState);

        // A finished tutorial doesn't start again.
        Press(s.subMenus.subMenuIcons[0]);
        // Switching to the store and back to the skill menu does not start a finished tutorial
        // again.
        Press(s.subMenus.subMenuIcons[2]);
        UnityHost.Frame();
        Assert.Null(GameObject.Find("SkillTutorial(Clone)"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TutorialStepToPressAndConfirmWaitsForTheMessageToBeAnswered()
    {
        // 2000 gold pays the 1000 for learning 100100 while the tutorial runs.
        HeroScene s = EnterHeroMenu(Slot(2000, 0, 1, -1));
        // A three-step tutorial built here is served in place of the standard one: press the
        // passive page, press and confirm bag icon 1, then the end.
        TutorialStepController controller = NewTutorialPrefab("SkillTutorial");
        MenuTutorialStep confirm = NewMenuStep(controller, "01_BuySkill", MenuTutorialStep.CompleteType.pressAndConfirm, MenuFacade.MenuButtonType.BagIcons, 1, 61);
        confirm.confirmTextID = 64;
        controller.steps = new TutorialStep[]
        {
            NewMenuStep(controller, "00_PassivePage", MenuTutorialStep.CompleteType.press, MenuFacade.MenuButtonType.BagPages, 1, 60),
            confirm,
            NewEndStep(controller),
        };
        UnityHost.SetResource("GamePrefab/Menu/Tutorial/SkillTutorial", controller.gameObject);
        SkillMenuFacade skillMenu = s.facade.skillMenu;

        Press(s.subMenus.subMenuIcons[2]);
        // The first step opens only page 1. Pressing it moves to the confirm step, which opens bag
        // icon 1 and locks the page.
        Assert.True(UnityHost.RunUntil(() => Enabled(skillMenu.BagPages[1]) && !Enabled(skillMenu.BagPages[0]), 30));
        Press((BaseButton)skillMenu.BagPages[1]);
        Assert.True(UnityHost.RunUntil(() => Enabled(skillMenu.BagIcons[1]) && !Enabled(skillMenu.BagPages[1]), 5));

        // Pressing the skill to buy asks for a confirmation: the step waits, with its confirmation text, and the menu stays locked.
        Press((BaseButton)skillMenu.BagIcons[1]);
        // A pressAndConfirm step is not complete at the press. It shows its confirmTextID text and
        // hides the mask, and the plus button stays locked.
        UnityHost.RunFrames(3);
        Assert.Equal(TextTable.UITextByID[TEXT_ID.CHECK_BUY], MessageBox.Instance.GetMessage(0).firstString);
        Assert.Equal(TextTable.get_UITextByID(64), skillMenu.InfoBoard.tutorialText.Text);
        TutorialMask mask = GameObject.Find("SkillTutorial(Clone)").GetComponent<TutorialStepController>().mask;
        Assert.True(mask.IsHiden());
        Assert.False(confirm.IsComplete);
        Assert.False(Enabled(skillMenu.PlusButton));

        // Answering OK buys the skill (2000 - 1000 = 1000) and completes the step. The end step
        // then finishes and removes the tutorial and unlocks the menu.
        MessageBox.Instance.Set_OK();
        UnityHost.RunFrames(3);
        Assert.Contains(100100, PlayerData.PCList[0].LearnedPassiveSkills);
        Assert.Equal(1000, PlayerData.money);
        Assert.Equal((int)TutorialChecker.TutorialCompletState.Finished, PlayerData.tutorialCompleteState[1]);
        Assert.Null(GameObject.Find("SkillTutorial(Clone)"));
        Assert.True(Enabled(skillMenu.PlusButton) && Enabled(skillMenu.BagIcons[0]) && Enabled(s.facade.SubMenuButton[0]));
        Assert.Empty(UnityHost.Errors);
    }

    // ------------------------------------------------------------------
    // The menus as the game joins them: the start, a new save slot, the menu data scene, then a menu scene.

    /// <summary>Boots, opens save slot 1, builds the menu data and opens the hero menu.</summary>
    static HeroScene EnterHeroMenu(Action prepare)
    {
        // Each call boots the game afresh, so it runs once per test; OpenHeroMenu alone reopens
        // the menu later in a test.
        EnterMenus(prepare);
        return OpenHeroMenu();
    }

    /// <summary>
    /// Builds the hero menu scene once it loads, then waits for the store, team and skill menus to
    /// finish initializing. The extra frame lets their first updates run before a test reads them.
    /// </summary>
    static HeroScene OpenHeroMenu()
    {
        HeroScene scene = null;
        LoadScene(LevelLoader.heroMenuSceneName, LevelLoader.instance.Load_HeroMenu, () => scene = BuildHeroScene());
        Assert.True(UnityHost.RunUntil(() => scene.store.IsFinishInitialize && scene.team.IsFinishInitialize && scene.skill.IsFinishInitialize, 60));
        UnityHost.Frame();
        return scene;
    }

    /// <summary>Boots, reads save slot 1 (then prepare changes it) and runs the menu data scene until the main menu is asked for.</summary>
    static void EnterMenus(Action prepare)
    {
        // prepare runs after slot 1 is read and before the menu data scene loads, so its changes
        // are in the data the menus are built from.
        Boot();
        PlayerData.ReadFileSaveString(1);
        if (prepare != null) prepare();
        // The menu data scene gets its objects from BuildMenuData, with an achievement window
        // under its root. The wait ends when its data is loaded and LevelLoader has moved on to
        // asking for the main menu.
        LoadScene(LevelLoader.buildMenuDataSceneName, LevelLoader.instance.Load_Menu, () => BuildMenuData(root => NewAchievementWindow(root)));
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.buildMenuDataSceneName
            && MenuDataCenter.instance != null && MenuDataCenter.instance.LoadDataCompelet
            && LevelLoader.instance.CurrentLevel == LevelLoader.mainMenuSceneName, 30));
        UnityHost.Frame();
    }

    /// <summary>A new game's player data with this money, passed stage and tutorial states (finished by default).</summary>
    static Action Slot(int money, int passedStage = 0, int equipTutorial = 1, int skillTutorial = 1, Action more = null)
    {
        // EnterMenus runs this closure after slot 1 is read, so it overwrites the read values.
        // more runs last, after money, stage and both tutorial states are set.
        return () =>
        {
            PlayerData.money = money;
            PlayerData.passedStage = passedStage;
            PlayerData.tutorialCompleteState[0] = equipTutorial;
            PlayerData.tutorialCompleteState[1] = skillTutorial;
            if (more != null) more();
        };
    }

    /// <summary>
    /// Each hero comes from PlayerData.BuildPCData and is appended to PCList, so hired heroes
    /// follow the knight and the priest in the order given.
    /// </summary>
    static void Hire(params int[] chaIds)
    {
        foreach (int chaId in chaIds)
            PlayerData.PCList.Add(PlayerData.BuildPCData(chaId, false));
    }

    /// <summary>The base menu's "back to the main menu" button, pressed and released, until the main menu is loaded.</summary>
    static void BackToMainMenu()
    {
        // The back button gets a press and then a tap, and the main menu must load within ten
        // frames.
        GoToSubMenuButton back = GameObject.Find("BaseMenuSetting/BackToMainController").GetComponentInChildren<GoToSubMenuButton>();
        Press(back);
        Tap(back);
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.mainMenuSceneName, 10));
    }

    /// <summary>Asks for a scene and builds its objects when it has loaded.</summary>
    static void LoadScene(string name, Action load, Action build)
    {
        // Subscribing before load() means a scene that loads during the next frames can't be
        // missed. The flag builds the objects only once, and the finally removes the handler, so a
        // later load of the same scene builds only through its own call.
        bool loaded = false;
        Action<string> onLoad = n => { if (n == name && !loaded) { loaded = true; build(); } };
        UnityHost.LevelLoaded += onLoad;
        try
        {
            load();
            Assert.True(UnityHost.RunUntil(() => loaded, 30));
        }
        finally { UnityHost.LevelLoaded -= onLoad; }
    }

    /// <summary>The hero menu scene's objects: hero store, team set and skill menus, their sub-menu buttons and the menu facade.</summary>
    sealed class HeroScene
    {
        /// <summary>
        /// Filled by BuildHeroScene, so that tests can reach each menu's widgets directly.
        /// </summary>
        public HeroStoreMenuManager store;
        public TeamSetMenuManager team;
        public HeroSkillMenuManager skill;
        public SubMenuIconManager subMenus;
        public MenuFacade facade;
    }

    static HeroScene BuildHeroScene()
    {
        // The root stays inactive while children and references are wired, so the components'
        // Awake and OnEnable run only at SetActive(true), with every field set.
        GameObject root = new GameObject("HeroMenu");
        root.SetActive(false);
        HeroScene s = new HeroScene();

        s.store = NewChild<HeroStoreMenuManager>(root, "HeroStore");
        s.store.characterMenu = NewCharacterMenu(s.store.gameObject);
        s.store.heroInfoUIController = NewHeroInfo(s.store.gameObject);
        s.store.buyButton = NewIconButton<EventTwoStateButton>(s.store.gameObject, "BuyButton");
        s.store.selectingInfoBoard = NewInfoBoard(s.store.gameObject);

        s.team = NewChild<TeamSetMenuManager>(root, "TeamSet");
        s.team.characterMenu = NewCharacterMenu(s.team.gameObject);
        // Four team places, each a drop target with its own leave/add button. teamOrder is the
        // place's index, and the same button is also stored in leaveTeamButtons.
        s.team.dropTargets = new TeamDropTarget[4];
        s.team.leaveTeamButtons = new LeaveTeamButton[4];
        for (int i = 0; i < 4; i++)
        {
            TeamDropTarget target = NewChild<TeamDropTarget>(s.team.gameObject, "Team" + i);
            target.teamOrder = i;
            target.heroStage = NewChild<HeroStage>(target.gameObject, "HeroStage");
            target.lvText = NewChild<SpriteText>(target.gameObject, "Lv");
            target.characterIcon = NewIconButton<CharacterIcon>(target.gameObject, "Icon");
            LeaveTeamButton leave = NewButton<LeaveTeamButton>(target.gameObject, "Leave");
            leave.inOutText = NewChild<SpriteText>(leave.gameObject, "Text");
            target.teamButton = s.team.leaveTeamButtons[i] = leave;
            s.team.dropTargets[i] = target;
        }

        s.skill = NewChild<HeroSkillMenuManager>(root, "HeroSkill");
        GameObject skillGo = s.skill.gameObject;
        s.skill.characterMenu = NewCharacterMenu(skillGo);
        s.skill.heroInfoUIController = NewHeroInfo(skillGo);
        s.skill.selectingInfoBoard = NewInfoBoard(skillGo);
        s.skill.plusButton = NewButton<PlusButton>(skillGo, "PlusButton");
        s.skill.plusButton.plusSprite = NewChild<PackedSprite>(s.skill.plusButton.gameObject, "Sprite");
        // Three skill slots. Each slot icon gets a drop board that takes only skills and points
        // back at its icon.
        s.skill.slotManager = NewIconManager<SkillSlotManager>(skillGo, "SkillSlots", 3, ItemIcon.ItemState.inSlot, true);
        foreach (Transform icon in s.skill.slotManager.iconParent.transform)
        {
            ItemSlotDropBoard board = NewChild<ItemSlotDropBoard>(icon.gameObject, "DropBoard");
            board.slotIcon = icon.GetComponent<ItemIcon>();
            board.allowedTypes = new[] { DraggableIconButton.IconType.Skill };
        }
        // The board that skills are dragged back to: it takes skills only from icons in the inSlot
        // state, that is, from the slots.
        s.skill.skillDropBoard = NewChild<ItemIconDropBoard>(skillGo, "SkillDropBoard");
        s.skill.skillDropBoard.allowedTypes = new[] { DraggableIconButton.IconType.Skill };
        s.skill.skillDropBoard.processStates = new[] { ItemIcon.ItemState.inSlot };
        ItemWarehouse warehouse = s.skill.skillWarehouseUI = NewChild<ItemWarehouse>(skillGo, "SkillWarehouse");
        // Six warehouse icons. The page icons are made active first, then passive, so Pages[0] is
        // the active page and Pages[1] the passive page.
        warehouse.itemIconManager = NewIconManager<ItemIconManager>(warehouse.gameObject, "Icons", 6, ItemIcon.ItemState.inBag, true);
        warehouse.buttonPageMenu = NewChild<ButtonPageMenu>(warehouse.gameObject, "Pages");
        PageIconManager pages = warehouse.buttonPageMenu.pageIconManager = NewChild<PageIconManager>(warehouse.buttonPageMenu.gameObject, "PageIcons");
        pages.iconParent = pages.gameObject;
        NewIconButton<PageIcon>(pages.gameObject, "Active").itemTypeInPage = ItemTable.ItemType.ActiveSkill;
        NewIconButton<PageIcon>(pages.gameObject, "Passive").itemTypeInPage = ItemTable.ItemType.PassiveSkill;

        s.subMenus = NewChild<SubMenuIconManager>(root, "SubMenus");
        s.subMenus.subMenus = new MenuManager[] { s.store, s.team, s.skill };
        UIPanelManager panels = NewChild<UIPanelManager>(s.subMenus.gameObject, "Panels");
        // One sub-menu icon per menu, in store, team, skill order, so subMenuIcons[2] opens the
        // skill menu. Each icon switches the panel named after its menu and is set as that menu's
        // change button.
        s.subMenus.subMenuIcons = Array.ConvertAll(s.subMenus.subMenus, menu =>
        {
            SubMenuIcon icon = NewIconButton<SubMenuIcon>(s.subMenus.gameObject, menu.name + "Icon");
            icon.panelButton = icon.gameObject.AddComponent<UIBtnChangePanel>();
            icon.panelButton.panelManager = panels;
            icon.panelButton.panel = menu.name;
            menu.menuChangeButton = icon;
            return icon;
        });

        // The skill tutorial checker fires on the skill sub-menu icon and uses the prefab named
        // SkillTutorial.
        TutorialChecker checker = NewChild<TutorialChecker>(root, "SkillTutorialChecker");
        checker.type = TutorialChecker.TutorialType.skill;
        checker.prefabName = "SkillTutorial";
        checker.triggerButton = s.subMenus.subMenuIcons[2];

        s.facade = NewChild<MenuFacade>(root, "MenuFacade");
        s.facade.tag = "MenuFacade";
        s.facade.subMenuIconManager = s.subMenus;
        s.facade.heroStoreMenu = NewChild<HeroStoreMenuFacade>(s.facade.gameObject, "HeroStore");
        s.facade.heroStoreMenu.heroStoreMenuManager = s.store;
        s.facade.teamMenu = NewChild<TeamMenuFacade>(s.facade.gameObject, "Team");
        s.facade.teamMenu.teamSetMenuManager = s.team;
        s.facade.skillMenu = NewChild<SkillMenuFacade>(s.facade.gameObject, "Skill");
        s.facade.skillMenu.heroSkillMenu = s.skill;

        root.SetActive(true);
        return s;
    }

    static AchievementMenu EnterAchievementMenu(Action prepare)
    {
        // The menu gets a list, a selection controller, an info board and a button prefab whose
        // text starts gray. Two frames let the list fill.
        EnterMenus(prepare);
        AchievementMenu menu = null;
        LoadScene(LevelLoader.achievementMenuSceneName, LevelLoader.instance.Load_AchievementMenu, () =>
        {
            GameObject root = new GameObject("AchievementMenu");
            root.SetActive(false);
            menu = root.AddComponent<AchievementMenu>();
            menu.achievementList = NewChild<UIScrollList>(root, "List");
            menu.selectionController = NewChild<SingleSelectionController>(root, "Selection");
            menu.selectingInfoBoard = NewInfoBoard(root);
            GameObject prefab = UnityHost.NewPrefab("AchievementButton");
            prefab.AddComponent<UIListItemContainer>();
            AchievementButton button = DressIconButton(prefab.AddComponent<AchievementButton>());
            // Each achievement button's icon sprite gets one element, whose frame the tests read.
            button.superIconSprite.elementPrefabs = new[] { NewIconElement() };
            button.achieveText = NewChild<SpriteText>(prefab, "Text");
            button.achieveText.gameObject.AddComponent<LanguageChanger>();
            button.achieveText.Color = Color.gray;
            button.shareText = NewChild<SpriteText>(prefab, "ShareText");
            button.shareButton = NewButton<EventButton>(prefab, "Share");
            menu.buttonPrefab = button;
            root.SetActive(true);
        });
        UnityHost.RunFrames(2);
        return menu;
    }

    static SuperIconElement NewIconElement()
    {
        // The element draws through the PackedSprite that the prefab object already has.
        GameObject prefab = UnityHost.NewPrefab("IconElement");
        SuperIconElement element = prefab.AddComponent<SuperIconElement>();
        element.packedSprite = prefab.GetComponent<PackedSprite>();
        return element;
    }

    /// <summary>The buttons the achievement list shows, in order.</summary>
    static List<AchievementButton> AchievementButtons(AchievementMenu menu)
    {
        List<AchievementButton> buttons = new List<AchievementButton>();
        // Items are read by list index, which is the display order.
        for (int i = 0; i < menu.achievementList.Count; i++)
            buttons.Add(menu.achievementList.GetItem(i).gameObject.GetComponent<AchievementButton>());
        return buttons;
    }

    static AchievementData AchievementDataOf(AchievementButton button)
    {
        // A button is matched to an achievement by its displayed text. The first key whose text
        // equals it wins, and null comes back if none does.
        foreach (int key in AchievementLoader.Keys)
            if (TextTable.get_AchievementTextByID(AchievementLoader.GetData(key).intTextID) == button.achieveText.Text)
                return AchievementLoader.GetData(key);
        return null;
    }

    /// <summary>The options scene: language, music and sound selectors, each a group of two-state buttons.</summary>
    static SystemMenuManager EnterOptionsMenu()
    {
        EnterMenus(null);
        SystemMenuManager menu = null;
        // Three two-state selectors: language has three buttons, music and sound two each.
        LoadScene(LevelLoader.systemOptionSceneName, LevelLoader.instance.Load_SystemOptionMenu, () =>
        {
            GameObject root = new GameObject("SystemMenu");
            root.SetActive(false);
            menu = root.AddComponent<SystemMenuManager>();
            menu.LanguageSelector = NewChild<SelectableTwoStateManager>(root, "Language").gameObject;
            menu.chineseButton = NewIconButton<SelectableTwoStateButton>(menu.LanguageSelector, "Chinese");
            menu.chinaButton = NewIconButton<SelectableTwoStateButton>(menu.LanguageSelector, "China");
            menu.englishButton = NewIconButton<SelectableTwoStateButton>(menu.LanguageSelector, "English");
            menu.MusicSelector = NewChild<SelectableTwoStateManager>(root, "Music").gameObject;
            menu.openMusicButton = NewIconButton<SelectableTwoStateButton>(menu.MusicSelector, "Open");
            menu.closeMusicButton = NewIconButton<SelectableTwoStateButton>(menu.MusicSelector, "Close");
            menu.VolumnSelector = NewChild<SelectableTwoStateManager>(root, "Volumn").gameObject;
            menu.openVolumnButton = NewIconButton<SelectableTwoStateButton>(menu.VolumnSelector, "Open");
            menu.closeVolumnButton = NewIconButton<SelectableTwoStateButton>(menu.VolumnSelector, "Close");
            root.SetActive(true);
        });
        // The extra frame after initialization lets the menu show the saved choices before the
        // test reads them.
        Assert.True(UnityHost.RunUntil(() => menu.IsFinishInitialize, 10));
        UnityHost.Frame();
        return menu;
    }

    /// <summary>The skill tutorial prefab: a touch on the screen, press the first skill, drag it to the first slot, the end.</summary>
    static GameObject NewSkillTutorialPrefab()
    {
        TutorialStepController controller = NewTutorialPrefab("SkillTutorial");
        // The touch step shows UI text 60 and is completed by the prefab's block button.
        TouchScreenStep touch = NewChild<TouchScreenStep>(controller.gameObject, "00_Touch");
        touch.menuType = MenuFacade.MenuType.skill;
        touch.textID = 60;
        touch.blockButton = controller.transform.Find("BlockButton").GetComponent<UIButton>();
        // Step 2 points a drag from bag icon 0 to skill slot 0 and completes once that slot holds
        // data.
        controller.steps = new TutorialStep[]
        {
            touch,
            NewMenuStep(controller, "01_PressSkill", MenuTutorialStep.CompleteType.press, MenuFacade.MenuButtonType.BagIcons, 0, 61),
            NewMenuStep(controller, "02_DragSkill", MenuTutorialStep.CompleteType.havingData, MenuFacade.MenuButtonType.SkillSlots, 0, 64, MenuFacade.MenuButtonType.BagIcons, 0),
            NewEndStep(controller),
        };
        return controller.gameObject;
    }

    /// <summary>A menu tutorial prefab: the step controller, its finger, mask and screen-wide block button; the steps are added as children.</summary>
    static TutorialStepController NewTutorialPrefab(string name)
    {
        // The game instantiates this prefab, which gives the SkillTutorial(Clone) name the tests
        // look up.
        GameObject root = UnityHost.NewPrefab(name);
        TutorialStepController controller = root.AddComponent<TutorialStepController>();
        controller.type = TutorialStepController.StepType.MenuStep;
        controller.finger = NewChild<TutorialFinger>(root, "Finger");
        controller.finger.tinyFinger = NewChild<PackedSprite>(controller.finger.gameObject, "TinyFinger");
        controller.finger.tinyFinger.gameObject.AddComponent<Animation>();
        controller.mask = NewChild<TutorialMask>(root, "Mask");
        controller.mask.holeTrans = NewChild<Transform>(controller.mask.gameObject, "Hole");
        controller.mask.fingerTrans = controller.finger.transform;
        // The block button is found by its name, BlockButton, in NewSkillTutorialPrefab.
        NewChild<UIButton>(root, "BlockButton").gameObject.AddComponent<MeshRenderer>();
        return controller;
    }

    /// <summary>A skill menu step pointing at the goal button (dragging from the start button if there is one).</summary>
    static MenuTutorialStep NewMenuStep(TutorialStepController controller, string name, MenuTutorialStep.CompleteType complete,
        MenuFacade.MenuButtonType goal, int goalIndex, int textID, MenuFacade.MenuButtonType start = MenuFacade.MenuButtonType.none, int startIndex = 0)
    {
        MenuTutorialStep step = NewChild<MenuTutorialStep>(controller.gameObject, name);
        step.menuType = MenuFacade.MenuType.skill;
        // A start button makes the finger drag from it; without one, the finger only points at the
        // goal.
        step.fingerType = start == MenuFacade.MenuButtonType.none ? TutorialStep.FingerType.point : TutorialStep.FingerType.drag;
        step.startButtonType = start;
        step.startButtonIndex = startIndex;
        step.goalButtonType = goal;
        step.goalButtonIndex = goalIndex;
        step.completeType = complete;
        step.textID = textID;
        return step;
    }

    static MenuEndStep NewEndStep(TutorialStepController controller)
    {
        // The end step records that the skill tutorial is complete.
        MenuEndStep end = NewChild<MenuEndStep>(controller.gameObject, "99_End");
        end.menuType = MenuFacade.MenuType.skill;
        end.completeType = TutorialChecker.TutorialType.skill;
        return end;
    }

    /// <summary>
    /// Each IMenuButton is read through BaseButton to reach IsEnableControl.
    /// </summary>
    static bool Enabled(IMenuButton button) { return ((BaseButton)button).IsEnableControl; }

    /// <summary>Every button of these groups but the one.</summary>
    static List<IMenuButton> Others(IMenuButton one, params IMenuButton[][] groups)
    {
        // Buttons are compared by reference; a null one excludes nothing.
        List<IMenuButton> others = new List<IMenuButton>();
        foreach (IMenuButton[] group in groups)
            foreach (IMenuButton button in group)
                if (button != one) others.Add(button);
        return others;
    }

    static CharacterMenu NewCharacterMenu(GameObject parent)
    {
        // Each character menu gets its own CharacterIcon prefab for the list's buttons.
        CharacterMenu menu = NewChild<CharacterMenu>(parent, "CharacterMenu");
        menu.uiScrollList = NewChild<UIScrollList>(menu.gameObject, "List");
        menu.selectionController = NewChild<SingleSelectionController>(menu.gameObject, "Selection");
        GameObject prefab = UnityHost.NewPrefab("CharacterIcon");
        menu.iconPrefab = DressIconButton(prefab.AddComponent<CharacterIcon>());
        return menu;
    }

    static HeroInfoUIController NewHeroInfo(GameObject parent)
    {
        HeroInfoUIController info = NewChild<HeroInfoUIController>(parent, "HeroInfo");
        // Four equipment places, in the wearing state and not draggable; place 0 is the weapon.
        info.equipIconManager = NewIconManager<ItemIconManager>(info.gameObject, "Equips", 4, ItemIcon.ItemState.wearing, false);
        info.lvText = NewChild<SpriteText>(info.gameObject, "Lv");
        info.attackValueText = NewChild<SpriteText>(info.gameObject, "Atk");
        info.protectValueText = NewChild<SpriteText>(info.gameObject, "Def");
        info.heroStage = NewChild<HeroStage>(info.gameObject, "HeroStage");
        return info;
    }

    static SelectingInfoBoard NewInfoBoard(GameObject parent)
    {
        SelectingInfoBoard board = NewChild<SelectingInfoBoard>(parent, "InfoBoard");
        board.nameText = NewChild<SpriteText>(board.gameObject, "Name");
        board.discripText = NewChild<SpriteText>(board.gameObject, "Discrip");
        board.atkText = NewChild<SpriteText>(board.gameObject, "Atk");
        board.defText = NewChild<SpriteText>(board.gameObject, "Def");
        board.moneyText = NewChild<SpriteText>(board.gameObject, "Money");
        board.plusMoneyText = NewChild<SpriteText>(board.gameObject, "PlusMoney");
        board.tutorialText = NewChild<SpriteText>(board.gameObject, "Tutorial");
        // Four property lines; property 0 holds the cooldown read by the skill tests.
        board.propertyTexts = new SpriteText[4];
        for (int i = 0; i < board.propertyTexts.Length; i++)
            board.propertyTexts[i] = NewChild<SpriteText>(board.gameObject, "Property" + i);
        board.pageButton = NewButton<EventButton>(board.gameObject, "NextPage");
        return board;
    }

    /// <summary>An item icon manager with its icons; draggable icons carry a drag controller.</summary>
    static T NewIconManager<T>(GameObject parent, string name, int count, ItemIcon.ItemState state, bool draggable) where T : ItemIconManager
    {
        // state tells the icons where their items sit: inSlot, inBag or wearing.
        T manager = NewChild<T>(parent, name);
        manager.state = state;
        manager.iconParent = manager.gameObject;
        for (int i = 0; i < count; i++)
        {
            ItemIcon icon = NewIconButton<ItemIcon>(manager.gameObject, name + i);
            // Only draggable icons get a drag controller, a DragButton and a drag sprite with no
            // elements.
            if (!draggable) continue;
            DragIconController drag = NewChild<DragIconController>(icon.gameObject, "Drag");
            drag.gameObject.AddComponent<MeshRenderer>();
            drag.dragButton = drag.gameObject.AddComponent<DragButton>();
            drag.dragButton.dragSprite = NewChild<DragSprite>(drag.gameObject, "DragSprite");
            drag.dragButton.dragSprite.GetComponent<SuperIconSprite>().elementPrefabs = new SuperIconElement[0];
            icon.dragController = drag;
        }
        return manager;
    }

    static T NewIconButton<T>(GameObject parent, string name) where T : SuperIconButton
    {
        return DressIconButton(NewButton<T>(parent, name));
    }

    static T DressIconButton<T>(T button) where T : SuperIconButton
    {
        // A button from NewButton already has its input UIButton, so only prefab components get
        // one here and no button gets two.
        if (button.inputDetectButton == null)
        {
            button.gameObject.AddComponent<MeshRenderer>();
            button.inputDetectButton = button.gameObject.AddComponent<UIButton>();
        }
        // The icon sprite and the property manager start with empty prefab arrays.
        button.superIconSprite = NewChild<SuperIconSprite>(button.gameObject, "Icon");
        button.superIconSprite.elementPrefabs = new SuperIconElement[0];
        button.properties = NewChild<IconPropertyManager>(button.gameObject, "Properties");
        button.properties.properyPrefabs = new PropertySprite[0];
        return button;
    }

    /// <summary>A button of the kind given, with its mesh and its EZ GUI button to take input (MenuScene.NewButton has no mesh).</summary>
    static T NewButton<T>(GameObject parent, string name) where T : BaseButton
    {
        // The mesh renderer is added before the UIButton, which takes input on it.
        T button = NewChild<T>(parent, name);
        button.gameObject.AddComponent<MeshRenderer>();
        button.inputDetectButton = button.gameObject.AddComponent<UIButton>();
        return button;
    }

    static ItemIcon WarehouseIcon(HeroSkillMenuManager skill, int skillId)
    {
        // Returns null when no icon shows that ID.
        return Array.Find(skill.skillWarehouseUI.ItemIcons, icon => icon.ItemData != null && icon.ItemData.ItemID == skillId);
    }

    static int[] ChaIds(CharacterMenu menu)
    {
        // The chaIds in the list's button order.
        return menu.ButtonList.ConvertAll(b => b.CharacterInfo.characterData.chaId).ToArray();
    }
}
