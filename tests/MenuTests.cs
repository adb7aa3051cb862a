/*
 * Drives the menu scenes through xUnit tests. Each scene the game loads is rebuilt by a builder
 * registered in Scenes, and every level load is recorded in levels through UnityHost.LevelLoaded.
 * A test boots, reads save slot 1, sets PlayerData, then opens the menus (the base-menu scene,
 * then the main menu) and drives them with EZ GUI pointer events: presses, taps and drags onto
 * drop boards, with message-box answers. The results are checked in MenuDataCenter and the
 * widgets, then again in PlayerData after leaving the menu and rereading the save. Each test ends
 * with AssertNoErrors, which runs the game on and fails on any logged error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameTest.MenuScene;

/// <summary>
/// The menus: the kept menu data (MenuDataCenter), the main menu's buttons, the equipment menu
/// (equip, swap, unequip, props slots, plus upgrade) and the equipment shop (buy, sell, restock).
/// </summary>
public class MenuTests : GameTest, IDisposable
{
    /// <summary>
    /// Scene names in load order, filled by OnLevelLoaded; helpers clear it before an action so
    /// that levels[0] is the first scene that action loaded.
    /// </summary>
    readonly List<string> levels = new List<string>();

    /// <summary>
    /// xUnit makes a new instance for each test, so each test subscribes its own handler and
    /// registers the base-menu builder, which rebuilds BaseMenuSetting every time the game loads
    /// that scene.
    /// </summary>
    public MenuTests()
    {
        UnityHost.LevelLoaded += OnLevelLoaded;
        Scenes[LevelLoader.buildMenuDataSceneName] = () => BuildMenuData();
    }

    /// <summary>
    /// MenuTests names IDisposable again in its base list, so the interface maps to this public
    /// method and not to the hidden base one; unsubscribing from the static event first stops later
    /// tests' loads reaching this instance's list.
    /// </summary>
    public new void Dispose()
    {
        UnityHost.LevelLoaded -= OnLevelLoaded;
        base.Dispose();
    }

    void OnLevelLoaded(string name) { levels.Add(name); }

    // ---------------------------------------------------------------- menu data

    [Fact]
    public void MenuDataIsBuiltFromTheSaveAndWrittenBack()
    {
        // The save values below are written before OpenMenus so that MenuDataCenter builds its
        // heroes, team, bag, props slots and money from them.
        Boot();
        PlayerData.ReadFileSaveString(1);
        PlayerData.money = 4321;
        PlayerData.itemBag.Add(101010);
        PlayerData.props[2] = 930000;
        // Adds hero 2 to the hero list, and team[2] = 2 places it third in the team; both show up
        // in TeamIds as chaId 2 at index 2.
        PlayerData.PCList.Add(PlayerData.BuildPCData(2, false));
        PlayerData.team[2] = 2;
        PlayerData.tutorialCompleteState[0] = 1;
        // OpenMenus loads the base-menu scene first, then the main menu; the level list must hold
        // exactly those two.
        MenuDataCenter center = OpenMenus();

        Assert.Equal(new[] { LevelLoader.buildMenuDataSceneName, LevelLoader.mainMenuSceneName }, levels.ToArray());
        Assert.True(center.LoadDataCompelet);
        Assert.Equal(GoodGuyTable.keyArray.Length, center.CharacterInfo.Length);
        // The new game's team has heroes 0 and 9, hero 2 was put in place 2, and -1 marks the
        // empty fourth place.
        Assert.Equal(new[] { 0, 9, 2, -1 }, TeamIds(center));
        foreach (CharacterDataAdapter hero in center.CharacterInfo)
            Assert.Equal(hero.characterData.chaId == 0 || hero.characterData.chaId == 9 || hero.characterData.chaId == 2, hero.BoughtState);
        // With the equipment tutorial marked done, the knight wears weapon 1000; compare the next
        // test, where it waits in the bag instead.
        Assert.Equal(1000, center.CharacterInfo[center.teamInfoIndex[0]].Get_WearingEquip(0).ItemID);
        // Sorted, because only the bag's contents are checked here, not its order: the added
        // 101010 and the new game's 900000.
        Assert.Equal(new[] { 101010, 900000 }, Sorted(center.PlayerBag.GetTotalItemID()));
        Assert.Null(center.PropsSlot[0]);
        Assert.Equal(930000, center.PropsSlot[2].ItemID);
        Assert.Equal(4321, center.Money);
        Assert.NotEmpty(center.StoreBag.GetTotalItemID());
        // Opening the menus has already saved the shop's stock under this key; SavedStock reads
        // the same key.
        Assert.True(PlayerPrefs.HasKey("equipStore1"));

        // The menus change the data; leaving them writes it back, and the next start reads the same.
        int[] stock = center.StoreBag.GetTotalItemID();
        // Each change below goes through MenuDataCenter; SaveAllDataToXML must carry them all into
        // slot 1.
        center.PlayerBag.add_ItemToBag(EquipmentTable.get_Equip(920000));
        center.PropsSlot[0] = EquipmentTable.get_Equip(900000);
        // Emptying team place 1 leaves a gap; after the reload the team reads {0, 2, -1, -1}, so
        // hero 2 has moved up and the gap is at the end.
        center.teamInfoIndex[1] = -1;
        center.Money = 1234;
        center.SaveAllDataToXML();

        // Restart and Boot, then slot 1 read again, so every assert below checks only what was
        // saved.
        Restart();
        Boot();
        PlayerData.ReadFileSaveString(1);
        center = OpenMenus();
        Assert.Equal(new[] { 101010, 900000, 920000 }, Sorted(center.PlayerBag.GetTotalItemID()));
        Assert.Equal(900000, center.PropsSlot[0].ItemID);
        Assert.Equal(930000, center.PropsSlot[2].ItemID);
        Assert.Equal(new[] { 0, 2, -1, -1 }, TeamIds(center));
        // Hero 9 left the team but stays bought.
        Assert.True(center.CharacterInfo[Array.FindIndex(center.CharacterInfo, c => c.characterData.chaId == 9)].BoughtState);
        Assert.Equal(1234, center.Money);
        // The stock saved before the restart comes back the same, compared as sorted lists.
        Assert.Equal(Sorted(stock), Sorted(center.StoreBag.GetTotalItemID()));
        AssertNoErrors();
    }

    /// <summary>
    /// Two halves: slot 1 with no tutorial done, then slot 2 with both tutorial states set to 0.
    /// </summary>
    [Fact]
    public void NewGameGivesTheKnightsWeaponToTheBagForTheTutorialAndStartedTutorialsEnd()
    {
        // Equipment tutorial not started: the knight's weapon waits in the bag for it.
        Boot();
        PlayerData.ReadFileSaveString(1);
        MenuDataCenter center = OpenMenus();
        Assert.Equal(TutorialChecker.TutorialCompletState.NotFinish, center.EquipTutorialState);
        // The knight wears nothing: the hero data and the save both show slot 0 empty, and weapon
        // 1000 sits in the bag.
        Assert.Null(center.CharacterInfo[center.teamInfoIndex[0]].Get_WearingEquip(0));
        Assert.Equal(-1, PlayerData.PCList[0].EquipID[0]);
        Assert.Equal(new[] { 1000, 900000 }, Sorted(center.PlayerBag.GetTotalItemID()));

        // Tutorials left while working are done once the menus open; the weapon stays on.
        Restart();
        Boot();
        // Slot 2 with both tutorial states cleared; after OpenMenus both must read 1, the skill
        // tutorial counts as finished, and the knight keeps weapon 1000, so the bag holds only
        // 900000.
        PlayerData.ReadFileSaveString(2);
        PlayerData.tutorialCompleteState[0] = 0;
        PlayerData.tutorialCompleteState[1] = 0;
        center = OpenMenus();
        Assert.Equal(new[] { 1, 1 }, PlayerData.tutorialCompleteState);
        Assert.Equal(TutorialChecker.TutorialCompletState.Finished, center.SkillTutorialState);
        Assert.Equal(1000, center.CharacterInfo[center.teamInfoIndex[0]].Get_WearingEquip(0).ItemID);
        Assert.Equal(new[] { 900000 }, center.PlayerBag.GetTotalItemID());
        AssertNoErrors();
    }

    // ---------------------------------------------------------------- main menu

    [Fact]
    public void MainMenuButtonsLoadTheirScenesAndTheKeptButtonComesBack()
    {
        Boot();
        PlayerData.ReadFileSaveString(1);
        // The progress is saved and read back so it reaches the menus through the save;
        // curSmallMapID 1 is what the SmallMap button must pass on as LevelLoader.smallMapID.
        PlayerData.passedStage = 102;
        BigMapMenuManager.curSmallMapID = 1;
        PlayerData.gameProcessStep = PlayerData.GameProcessStep.others;
        PlayerData.SavePlayerData();
        PlayerData.ReadFileSaveString(1);
        Dictionary<GoToSubMenuButton.SubMenuList, GoToSubMenuButton> mainMenu = null;
        // The main-menu builder fills mainMenu each time that scene loads, so the dictionary
        // always holds the buttons of the loaded copy.
        Scenes[LevelLoader.mainMenuSceneName] = () => mainMenu = BuildMainMenuScene();
        MenuDataCenter center = OpenMenus();
        // The back button lives under the kept base menu, so the one found here serves in every
        // sub-menu scene.
        GoToSubMenuButton back = BackButton();

        // Each main-menu button with the scene it must load; Money opens the equipment scene too,
        // on its sub-menu 2, the MoneyStore panel in BuildEquipScene.
        var expected = new[]
        {
            Tuple.Create(GoToSubMenuButton.SubMenuList.Equip, LevelLoader.equipMenuSceneName),
            Tuple.Create(GoToSubMenuButton.SubMenuList.Hero, LevelLoader.heroMenuSceneName),
            Tuple.Create(GoToSubMenuButton.SubMenuList.Achievement, LevelLoader.achievementMenuSceneName),
            Tuple.Create(GoToSubMenuButton.SubMenuList.BigMap, LevelLoader.bigMapSceneName),
            Tuple.Create(GoToSubMenuButton.SubMenuList.SmallMap, LevelLoader.smallMapSceneName),
            Tuple.Create(GoToSubMenuButton.SubMenuList.System, LevelLoader.systemOptionSceneName),
            Tuple.Create(GoToSubMenuButton.SubMenuList.Money, LevelLoader.equipMenuSceneName),
        };
        // A press that slides off the button loads nothing.
        levels.Clear();
        // Raw events are sent here: a press, a RELEASE_OFF that must clear the selection, and a
        // bare TAP with no press before it, after which five frames must load nothing.
        GoToSubMenuButton equip = mainMenu[GoToSubMenuButton.SubMenuList.Equip];
        Press(equip);
        POINTER_INFO off = new POINTER_INFO(POINTER_INFO.INPUT_EVENT.RELEASE_OFF);
        equip.inputDetectButton.OnInput(ref off);
        Assert.False(equip.IsSelecting());
        POINTER_INFO tap = new POINTER_INFO(POINTER_INFO.INPUT_EVENT.TAP);
        equip.inputDetectButton.OnInput(ref tap);
        UnityHost.RunFrames(5);
        Assert.Empty(levels);

        foreach (var pair in expected)
        {
            // LoadBy taps the button and returns the first scene loaded, which must be both that
            // button's scene and the loaded level.
            Assert.Equal(pair.Item2, LoadBy(mainMenu[pair.Item1]));
            Assert.Equal(pair.Item2, Application.loadedLevelName);
            // The kept MenuDataCenter must be the same object after every scene change.
            Assert.Same(center, MenuDataCenter.instance);
            if (pair.Item1 == GoToSubMenuButton.SubMenuList.SmallMap)
                Assert.Equal(1, LevelLoader.instance.smallMapID);
            if (pair.Item1 == GoToSubMenuButton.SubMenuList.Money)
                Assert.Equal(2, LevelLoader.instance.defaultSubMenuID);
            if (pair.Item1 == GoToSubMenuButton.SubMenuList.Hero)
            {
                // The back key leaves a sub-menu too.
                levels.Clear();
                // Escape from the hero menu must load the main menu, within RunUntil's limit of
                // 30; the frame after lets its objects start.
                UnityHost.PressKey(KeyCode.Escape);
                Assert.True(UnityHost.RunUntil(() => levels.Count > 0, 30));
                Assert.Equal(LevelLoader.mainMenuSceneName, levels[0]);
                UnityHost.Frame();
            }
            else
                Assert.Equal(LevelLoader.mainMenuSceneName, LoadBy(back));
        }

        // The save-slot button saves and goes back to the save slots.
        PlayerData.money = 777;
        // The Record button must load the save-slot scene; resetting PlayerData and rereading slot
        // 1 gives back 777 only if the button saved first.
        Assert.Equal(LevelLoader.recordSceneName, LoadBy(mainMenu[GoToSubMenuButton.SubMenuList.Record]));
        PlayerData.ResetData();
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(777, PlayerData.money);
        AssertNoErrors();
    }

    // ---------------------------------------------------------------- equipment

    [Fact]
    public void EquipmentMenuEquipsSwapsAndUnequipsFromTheBag()
    {
        // Six pieces: the last two are on the bag's second equipment page.
        EquipScene scene = OpenEquipMenu(PlayerData.defaultMoney, 2000, 3000, 4000, 102000, 1010, 301000);
        ChangeEquipMenuManager menu = scene.equip;
        // Worn icons by slot index, matching EquipID: 0 weapon, 1 armour, 2 holding 201000, and 3
        // empty at the start.
        ItemIcon[] worn = menu.heroInfoUIController.equipIconManager.Icons;
        CharacterDataAdapter knight = menu.curCharacter;
        Assert.Equal(0, knight.characterData.chaId);
        // Attack before any change; the text must show it and later follow the gear.
        int attack = knight.AttackValue;
        Assert.Equal(attack.ToString(), menu.heroInfoUIController.attackValueText.Text);
        // The bag marks what the knight can't use (the thief's dagger) and what beats his gear (the better sword).
        Assert.False(BagIcon(menu.bag, 2000).properties.Get_Property(PropertySprite.IconProperty.unused).IsHidden());
        Assert.True(BagIcon(menu.bag, 1010).properties.Get_Property(PropertySprite.IconProperty.unused).IsHidden());
        PropertySprite better = BagIcon(menu.bag, 1010).properties.Get_Property(PropertySprite.IconProperty.compareResult);
        Assert.False(better.IsHidden());
        // The comparison sprite's frame is the ComparedValue shown, here high.
        Assert.Equal((int)ItemCompare.ComparedValue.high, better.GetComponent<PackedSprite>().curFrame);

        // Equip: the decoration goes from the bag onto the empty slot.
        Drag(BagIcon(menu.bag, 301000), menu.wearEquipBoard);
        // The decoration fills slot 3, the worn icon shows it, and BagIcon finds it on no page.
        Assert.Equal(301000, knight.playerCharacter.EquipID[3]);
        Assert.Equal(301000, worn[3].ItemData.ItemID);
        Assert.Null(BagIcon(menu.bag, 301000));

        // Swap: the bag's weapon is worn, the worn one takes its place in the bag.
        Drag(BagIcon(menu.bag, 1010), menu.wearEquipBoard);
        Assert.Equal(1010, knight.playerCharacter.EquipID[0]);
        // The expected text assumes weapon 1000 gives 10 attack and 1010 gives 25: with attack 40
        // the text must read 55.
        Assert.Equal((attack - 10 + 25).ToString(), menu.heroInfoUIController.attackValueText.Text);

        // Unequip while the props page is shown: the armour goes back to the bag, on the page now shown.
        Press(menu.bag.buttonPageMenu.Pages[2]);
        Drag(worn[1], menu.addToBagBoard);
        Assert.Equal(-1, knight.playerCharacter.EquipID[1]);
        Assert.True(worn[1].IsEmpty);
        // The bag now lists equipment as 2000, 3000, 4000, 102000, 1000, 101000, so the armour is
        // sixth: page 1 (the second), icon 1.
        Assert.Equal(1, menu.bag.buttonPageMenu.SelectingPageID);
        Assert.Equal(101000, menu.bag.ItemIcons[1].ItemData.ItemID);
        // Order matters here: the items taken out left no gap, and each item put back was added at
        // the end.
        Assert.Equal(new[] { 2000, 3000, 4000, 102000, 1000, 101000, 900000 }, MenuDataCenter.instance.PlayerBag.GetTotalItemID());

        // Leaving the menu writes the bag and the heroes to the save.
        Assert.Equal(LevelLoader.mainMenuSceneName, LoadBy(BackButton()));
        PlayerData.ResetData();
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(new[] { 1010, -1, 201000, 301000 }, PlayerData.PCList[0].EquipID);
        Assert.Equal(new[] { 2000, 3000, 4000, 102000, 1000, 101000, 900000 }, PlayerData.itemBag.ToArray());
        AssertNoErrors();
    }

    [Fact]
    public void PropsGoIntoSlotsSwapWithTheBagAndComeBack()
    {
        // The bag holds the new game's 900000 and the added 910000; the three props slots start
        // empty.
        EquipScene scene = OpenEquipMenu(PlayerData.defaultMoney, 910000);
        ChangeEquipMenuManager menu = scene.equip;
        ItemIcon[] slots = menu.propsSlotManager.Icons;
        MenuDataCenter center = MenuDataCenter.instance;

        // Each props slot has its own ItemSlotDropBoard as a child, which accepts only props.
        Drag(BagIcon(menu.bag, 900000), slots[0].GetComponentInChildren<ItemSlotDropBoard>());
        Assert.Equal(900000, slots[0].ItemData.ItemID);
        Assert.Equal(900000, center.PropsSlot[0].ItemID);
        Assert.Null(BagIcon(menu.bag, 900000));

        // A prop dropped on a full slot changes places with the one there.
        Drag(BagIcon(menu.bag, 910000), slots[0].GetComponentInChildren<ItemSlotDropBoard>());
        Assert.Equal(910000, slots[0].ItemData.ItemID);
        Assert.Equal(910000, center.PropsSlot[0].ItemID);
        Assert.NotNull(BagIcon(menu.bag, 900000));
        Assert.Null(BagIcon(menu.bag, 910000));

        // Moved to the empty slot 2, then back to the bag from there.
        Drag(slots[0], slots[2].GetComponentInChildren<ItemSlotDropBoard>());
        Assert.Null(center.PropsSlot[0]);
        Assert.Equal(910000, center.PropsSlot[2].ItemID);
        // 900000 is put in slot 1 so the saved props end as {-1, 900000, -1}.
        Drag(BagIcon(menu.bag, 900000), slots[1].GetComponentInChildren<ItemSlotDropBoard>());
        // The slot's prop dropped on the add-to-bag board goes back to the bag, and the slot is
        // left empty.
        Drag(slots[2], menu.addToBagBoard);
        Assert.Null(center.PropsSlot[2]);
        Assert.True(slots[2].IsEmpty);
        Assert.NotNull(BagIcon(menu.bag, 910000));

        Assert.Equal(LevelLoader.mainMenuSceneName, LoadBy(BackButton()));
        // The props are saved by slot index, -1 for empty; 900000 sits in a slot, so the bag holds
        // only 910000.
        Assert.Equal(new[] { -1, 900000, -1 }, PlayerData.props);
        Assert.Equal(new[] { 910000 }, PlayerData.itemBag.ToArray());
        AssertNoErrors();
    }

    [Fact]
    public void PlusSpendsGoldAndTurnsTheItemIntoItsPlusItem()
    {
        // 1200 gold and a second weapon 1000 in the bag; at 500 a plus, two pluses leave 200.
        EquipScene scene = OpenEquipMenu(1200, 1000);
        ChangeEquipMenuManager menu = scene.equip;
        int price = EquipmentTable.get_Equip(1000).PlusPrice;
        Assert.Equal(500, price);

        // The worn weapon.
        Press(menu.heroInfoUIController.equipIconManager.Icons[0]);
        Assert.True(menu.plusButton.PlusState);
        Assert.Equal(TextTable.get_UITextByID(48) + price, menu.selectingInfoBoard.plusMoneyText.Text);
        Press(menu.plusButton);
        // The confirm message must name the price; OK spends it.
        Assert.Contains(price.ToString(), Message());
        Answer(true);
        Assert.Equal(1200 - price, PlayerData.money);
        // For weapon 1000 the plus item is 1001, in the hero data and in the worn icon alike.
        Assert.Equal(1001, menu.curCharacter.playerCharacter.EquipID[0]);
        Assert.Equal(1001, menu.heroInfoUIController.equipIconManager.Icons[0].ItemData.ItemID);
        Assert.False(menu.plusButton.PlusState);

        // The weapon in the bag.
        Press(BagIcon(menu.bag, 1000));
        Press(menu.plusButton);
        Answer(true);
        Assert.Equal(1200 - 2 * price, PlayerData.money);
        Assert.Null(BagIcon(menu.bag, 1000));
        Assert.NotNull(BagIcon(menu.bag, 1001));

        Assert.Equal(LevelLoader.mainMenuSceneName, LoadBy(BackButton()));
        PlayerData.ResetData();
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(1200 - 2 * price, PlayerData.money);
        Assert.Equal(1001, PlayerData.PCList[0].EquipID[0]);
        // After the reload the bag must hold the plus item and no copy of 1000.
        Assert.Contains(1001, PlayerData.itemBag);
        Assert.DoesNotContain(1000, PlayerData.itemBag);
        AssertNoErrors();
    }

    [Fact]
    public void PlusWithTooLittleGoldOffersTheMoneyStoreAndChangesNothing()
    {
        // 300 gold against the weapon's plus price of 500.
        EquipScene scene = OpenEquipMenu(300);
        ChangeEquipMenuManager menu = scene.equip;
        Press(menu.heroInfoUIController.equipIconManager.Icons[0]);

        // The first offer of the money store is declined, the second accepted; the frame after
        // lets the panel change.
        Press(menu.plusButton);
        Assert.Equal(TextTable.get_UITextByID(25), Message());
        Answer(false);
        Press(menu.plusButton);
        Answer(true);
        UnityHost.Frame();

        // Accepting switches to the MoneyStore panel and selects its sub-menu icon, with no gold
        // spent, the weapon unchanged and no message left showing.
        Assert.Equal("MoneyStore", scene.panels.CurrentPanel.name);
        Assert.True(scene.subMenus.subMenuIcons[2].IsSelecting());
        Assert.False(scene.subMenus.subMenuIcons[0].IsSelecting());
        Assert.Equal(300, PlayerData.money);
        Assert.Equal(1000, menu.curCharacter.playerCharacter.EquipID[0]);
        Assert.False(MessageBox.Instance.IsShowing);
        AssertNoErrors();
    }

    // ---------------------------------------------------------------- equipment shop

    [Fact]
    public void ShopBuysSellsAndRestocks()
    {
        // The new game's bag holds only 900000, which is sold below.
        EquipScene scene = OpenEquipMenu(5000);
        EquipStoreMenuManager shop = OpenShop(scene);
        IItemBag stock = MenuDataCenter.instance.StoreBag;
        int stockCount = stock.num_ItemFromBag();
        // The stock saved at open matches the shop's bag, as sorted lists.
        Assert.Equal(Sorted(stock.GetTotalItemID()), SavedStock());

        // Buy: a shop item dropped on the bag.
        ItemIcon wanted = shop.store.ItemIcons[0];
        IItemData item = wanted.ItemData;
        // Selecting icon 0 after icon 1 must clear icon 1; the info board shows the name of the
        // selected item and UI text 54 followed by its buy price.
        Press(shop.store.ItemIcons[1]);
        Press(wanted);
        Assert.False(shop.store.ItemIcons[1].IsSelecting());
        Assert.Equal(TextTable.get_EquipTextByID(item.NameID), shop.selectingInfoBorad.nameText.Text);
        Assert.Equal(TextTable.get_UITextByID(54) + item.BuyPrice, shop.selectingInfoBorad.moneyText.Text);
        // Dropping a shop icon on the bag's board buys it: UI text 20 asks, and OK takes the
        // price, adds the item to the bag and removes one item from the stock, whose new state is
        // saved.
        Drag(wanted, shop.bagDropboard);
        Assert.Equal(TextTable.get_UITextByID(20), Message());
        Answer(true);
        Assert.Equal(5000 - item.BuyPrice, PlayerData.money);
        Assert.NotNull(BagIcon(shop.bag, item.ItemID));
        Assert.Equal(stockCount - 1, stock.num_ItemFromBag());
        Assert.Equal(Sorted(stock.GetTotalItemID()), SavedStock());

        // Sell: a bag item and the sell button (the buy button stays off for it).
        Press(BagIcon(shop.bag, 900000));
        Press(shop.buyButton);
        Assert.False(MessageBox.Instance.IsShowing);
        Press(shop.sellButton);
        Assert.Equal(TextTable.get_UITextByID(21), Message());
        Answer(true);
        // Expected gold: the start, less the buy price, plus 900000's sell price.
        int gold = 5000 - item.BuyPrice + EquipmentTable.get_Equip(900000).SellPrice;
        Assert.Equal(gold, PlayerData.money);
        Assert.Null(BagIcon(shop.bag, 900000));
        // With the sold item gone, the info board's price text is hidden.
        Assert.True(shop.selectingInfoBorad.moneyText.IsHidden());

        // Restock for 100 gold: new stock, shown and saved; the gold panel, hidden and shown again
        // as menus are, still follows the money.
        scene.gold.transform.parent.gameObject.SetActive(false);
        scene.gold.transform.parent.gameObject.SetActive(true);
        Press(shop.resetStoreButton);
        Answer(true);
        // Restocking costs 100; the new stock is saved, and its first item is on the first store
        // icon.
        Assert.Equal(gold - 100, PlayerData.money);
        Assert.Equal(Sorted(stock.GetTotalItemID()), SavedStock());
        Assert.Equal(stock.get_ItemFromBag(0), shop.store.ItemIcons[0].ItemData);
        Assert.True(stock.num_ItemFromBag() > 0);
        // The game runs 1.1 seconds before the gold text is checked against the money.
        Run(1.1f);
        Assert.Equal((gold - 100).ToString(), scene.gold.Text);

        Assert.Equal(LevelLoader.mainMenuSceneName, LoadBy(BackButton()));
        PlayerData.ResetData();
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(gold - 100, PlayerData.money);
        // Only the bought item is left in the saved bag; 900000 was sold.
        Assert.Equal(new[] { item.ItemID }, PlayerData.itemBag.ToArray());
        AssertNoErrors();
    }

    [Fact]
    public void RestockOffersOnlyWhatTheTeamsLevelAllows()
    {
        // A level 1 team: the sword for level 5 teams is never stocked, nor the level 30 gear.
        EquipStoreMenuManager shop = OpenShop(OpenEquipMenu(1000));
        // The stock of a level 1 team must include 101010 and 201010 but not 1010, and nothing of
        // ObjectWorth 4.
        Press(shop.resetStoreButton);
        Answer(true);
        int[] stock = MenuDataCenter.instance.StoreBag.GetTotalItemID();
        Assert.Contains(101010, stock);
        Assert.Contains(201010, stock);
        Assert.DoesNotContain(1010, stock);
        Assert.DoesNotContain(stock, id => EquipmentTable.get_Equip(id).ObjectWorth == 4);
        AssertNoErrors();

        // The knight reaches level 30: both come in.
        Restart();
        // NewGame and GoToEquipMenu run separately so the knight's level is raised before the
        // menus read the save.
        NewGame(1000);
        PlayerData.PCList[0].Level = 30;
        shop = OpenShop(GoToEquipMenu());
        Press(shop.resetStoreButton);
        Answer(true);
        stock = MenuDataCenter.instance.StoreBag.GetTotalItemID();
        Assert.Contains(1010, stock);
        Assert.Contains(stock, id => EquipmentTable.get_Equip(id).ObjectWorth == 4);
        AssertNoErrors();
    }

    [Fact]
    public void FullBagAndTooLittleGoldAreRefusedWithTheirMessages()
    {
        // Sixty copies of 2000, on top of the new game's own items, leave the bag refusing more.
        int[] fullBag = new int[60];
        for (int i = 0; i < fullBag.Length; i++) fullBag[i] = 2000;
        EquipScene scene = OpenEquipMenu(2500, fullBag);
        MenuDataCenter center = MenuDataCenter.instance;

        // The bag is full: worn armour stays on.
        Drag(scene.equip.heroInfoUIController.equipIconManager.Icons[1], scene.equip.addToBagBoard);
        Assert.Equal(TextTable.get_UITextByID(24), Message());
        Answer(true);
        Assert.Equal(101000, scene.equip.curCharacter.playerCharacter.EquipID[1]);
        Assert.Equal(101000, scene.equip.heroInfoUIController.equipIconManager.Icons[1].ItemData.ItemID);

        // The bag is full: nothing is bought, no gold spent.
        EquipStoreMenuManager shop = OpenShop(scene);
        int[] stock = center.StoreBag.GetTotalItemID();
        ItemIcon wanted = shop.store.ItemIcons[0];
        // The first OK confirms the purchase; only then does the full-bag message, UI text 24,
        // come, and no gold or stock changes.
        Drag(wanted, shop.bagDropboard);
        Answer(true);
        Assert.Equal(TextTable.get_UITextByID(24), Message());
        Answer(true);
        Assert.Equal(2500, PlayerData.money);
        Assert.Equal(stock, center.StoreBag.GetTotalItemID());
        // Still exactly sixty copies of 2000: the refused unequip added nothing.
        Assert.Equal(60, Array.FindAll(center.PlayerBag.GetTotalItemID(), id => id == 2000).Length);

        // Too little gold to buy or restock: the money store is offered instead.
        center.Money = 50;
        // With too little gold the drop goes straight to UI text 25, with no confirm first; OK
        // opens the MoneyStore panel.
        Drag(wanted, shop.bagDropboard);
        Assert.Equal(TextTable.get_UITextByID(25), Message());
        Answer(true);
        Assert.Equal("MoneyStore", scene.panels.CurrentPanel.name);
        // Back to the shop; the restock is confirmed, refused with UI text 25, and that offer
        // declined, which leaves the shop panel shown.
        OpenShop(scene);
        Press(shop.resetStoreButton);
        Answer(true);
        Assert.Equal(TextTable.get_UITextByID(25), Message());
        Answer(false);
        Assert.False(MessageBox.Instance.IsShowing);
        Assert.Equal("EquipStore", scene.panels.CurrentPanel.name);
        Assert.Equal(50, PlayerData.money);
        Assert.Equal(stock, center.StoreBag.GetTotalItemID());
        AssertNoErrors();
    }

    [Fact]
    public void MenuFacadesStopAndGiveBackTheMenusInput()
    {
        EquipScene scene = OpenEquipMenu(PlayerData.defaultMoney);
        // The facade hands out the equipment sub-menu and its buttons by type and index: worn
        // equipment 0 is the weapon, bag page 2 the props page.
        SubMenuFacade equipMenu = scene.facade.GetMenu(MenuFacade.MenuType.equip);
        ItemIcon bagIcon = scene.equip.bag.ItemIcons[0];
        ItemIcon weapon = (ItemIcon)scene.facade.GetMenuButton(equipMenu, MenuFacade.MenuButtonType.WearingEquips, 0);
        PageIcon propsPage = (PageIcon)scene.facade.GetMenuButton(equipMenu, MenuFacade.MenuButtonType.BagPages, 2);

        // Stopped (a tutorial step waits on one button): presses select nothing, the tabs and the back button lead nowhere.
        equipMenu.StopAllInput();
        scene.facade.StopAllSubMenuButton();
        Press(propsPage);
        Press(weapon);
        // Tapping the shop's tab while stopped must leave the Equip panel shown.
        Tap(scene.subMenus.subMenuIcons[1]);
        Assert.Equal("Equip", scene.panels.CurrentPanel.name);
        Assert.False(weapon.IsSelecting());
        Assert.Equal(0, scene.equip.bag.buttonPageMenu.SelectingPageID);
        levels.Clear();
        // The back button, stopped too, must load nothing within five frames.
        Tap(BackButton());
        UnityHost.RunFrames(5);
        Assert.Empty(levels);

        // Once enabled again the same presses work: the props page is selected and the bag's first
        // icon shows the new game's 900000.
        equipMenu.EnableAllInput();
        scene.facade.EnableAllSubMenuButton();
        Press(propsPage);
        Press(weapon);
        Assert.True(weapon.IsSelecting());
        Assert.Equal(2, scene.equip.bag.buttonPageMenu.SelectingPageID);
        Assert.Equal(900000, bagIcon.ItemData.ItemID);

        // The shop's: its restock button too.
        EquipStoreMenuManager shop = OpenShop(scene);
        // The shop's facade is stopped the same way; a press on its restock button must show no
        // message within ten frames.
        SubMenuFacade shopMenu = scene.facade.GetMenu(MenuFacade.MenuType.equipStore);
        shopMenu.StopAllInput();
        Press((BaseButton)scene.facade.GetMenuButton(shopMenu, MenuFacade.MenuButtonType.ResetStoreButton, 0));
        UnityHost.RunFrames(10);
        Assert.False(MessageBox.Instance.IsShowing);
        shopMenu.EnableAllInput();
        Press(shop.resetStoreButton);
        // Enabled again, the restock asks with UI text 27 followed by UI text 54 and the cost 100
        // in brackets; the answer No spends nothing.
        Assert.Equal(TextTable.get_UITextByID(27) + "(" + TextTable.get_UITextByID(54) + "100)", Message());
        Answer(false);
        Assert.Equal(LevelLoader.mainMenuSceneName, LoadBy(BackButton()));
        AssertNoErrors();
    }

    // ---------------------------------------------------------------- helpers

    /// <summary>Taps the shop's sub-menu icon and waits a frame.</summary>
    static EquipStoreMenuManager OpenShop(EquipScene scene)
    {
        // This Tap is the class's press-then-tap helper; the frame after lets the panel change.
        Tap(scene.subMenus.subMenuIcons[1]);
        UnityHost.Frame();
        Assert.Equal("EquipStore", scene.panels.CurrentPanel.name);
        return scene.store;
    }

    /// <summary>The shop's stock as saved (slot 1).</summary>
    static int[] SavedStock()
    {
        // The saved string is decrypted with its own key name as the key, then split on commas
        // into item IDs and sorted, so comparisons ignore order.
        string saved = EncryptAES.decrypt(PlayerPrefs.GetString("equipStore1"), "equipStore1");
        return Sorted(Array.ConvertAll(saved.Split(','), int.Parse));
    }

    /// <summary>
    /// References the equipment-scene builder fills in when the game loads that scene, for the
    /// tests to reach its objects.
    /// </summary>
    class EquipScene
    {
        public ChangeEquipMenuManager equip;
        public EquipStoreMenuManager store;
        public SubMenuIconManager subMenus;
        public UIPanelManager panels;
        public SpriteText gold;
        public MenuFacade facade;
    }

    /// <summary>
    /// Opens the menus on a new game in slot 1 (tutorials done, this gold, these items added to the bag) and
    /// goes to the equipment scene through the main menu's button, until its sub-menus are ready.
    /// </summary>
    EquipScene OpenEquipMenu(int money, params int[] bagItems)
    {
        // Splits into NewGame and GoToEquipMenu so a test can change the save between the two.
        NewGame(money, bagItems);
        return GoToEquipMenu();
    }

    /// <summary>
    /// The new game's own bag items come first; the given ones are appended after them.
    /// </summary>
    static void NewGame(int money, params int[] bagItems)
    {
        Boot();
        PlayerData.ReadFileSaveString(1);
        PlayerData.money = money;
        PlayerData.tutorialCompleteState[0] = 1;
        PlayerData.tutorialCompleteState[1] = 1;
        PlayerData.itemBag.AddRange(bagItems);
    }

    EquipScene GoToEquipMenu()
    {
        // The builders are registered before the load and fill these captured locals only when the
        // game loads their scenes, so both stay null until then.
        Dictionary<GoToSubMenuButton.SubMenuList, GoToSubMenuButton> mainMenu = null;
        EquipScene scene = null;
        Scenes[LevelLoader.mainMenuSceneName] = () => mainMenu = BuildMainMenuScene();
        Scenes[LevelLoader.equipMenuSceneName] = () => scene = BuildEquipScene();
        OpenMenus();
        Assert.Equal(LevelLoader.equipMenuSceneName, LoadBy(mainMenu[GoToSubMenuButton.SubMenuList.Equip]));
        // The equipment scene counts as ready once its SubMenuIconManager has turned itself off;
        // the frame after lets the rest start.
        Assert.True(UnityHost.RunUntil(() => !scene.subMenus.enabled, 30));
        UnityHost.Frame();
        return scene;
    }

    static GoToSubMenuButton BackButton()
    {
        // MenuDataCenter's parent is the kept BaseMenuSetting, and the back button sits under its
        // BackToMainController child.
        return MenuDataCenter.instance.transform.parent.Find("BackToMainController").GetComponentInChildren<GoToSubMenuButton>();
    }

    /// <summary>The bag's icon showing this item on the page of its kind (the page is chosen as a player would).</summary>
    static ItemIcon BagIcon(ItemWarehouse bag, int itemID)
    {
        // Only the pages of the item's type are searched; each is pressed if not already selected,
        // so the last page searched stays shown. 1010 in the equipment test is not on page 1, so
        // page 2 is pressed and searched; an item on no page gives null.
        foreach (PageIcon page in bag.buttonPageMenu.Pages)
        {
            if (page.itemTypeInPage != EquipmentTable.get_Equip(itemID).ItemType) continue;
            if (!page.IsSelecting()) Press(page);
            foreach (ItemIcon icon in bag.ItemIcons)
                if (icon.ItemData != null && icon.ItemData.ItemID == itemID) return icon;
        }
        return null;
    }

    /// <summary>A drag of the icon onto a drop board, as EZ GUI delivers it: press, drag, drop, release.</summary>
    static void Drag(ItemIcon icon, Component target)
    {
        // The press selects the icon, and the DRAG event with a device position must leave the
        // drag button draggable before the drop on the target's object and the release.
        Press(icon);
        UIButton button = icon.DragControl.dragButton.Button;
        POINTER_INFO drag = new POINTER_INFO(POINTER_INFO.INPUT_EVENT.DRAG);
        drag.devicePos = new Vector3(100f, 0f, 0f);
        button.OnInput(ref drag);
        Assert.True(button.IsDraggable, icon.name + " did not start a drag");
        button.DragDrop(target.gameObject);
        POINTER_INFO release = new POINTER_INFO(POINTER_INFO.INPUT_EVENT.RELEASE);
        button.OnInput(ref release);
        UnityHost.Frame();
    }

    /// <summary>The text of the message shown (waiting for the message box to show it).</summary>
    static string Message()
    {
        // Waits until the box shows, within RunUntil's limit of 30, and fails otherwise; the text
        // returned is the first string of message 0.
        Assert.True(UnityHost.RunUntil(() => MessageBox.Instance.IsShowing, 30), "no message shown");
        return MessageBox.Instance.GetMessage(0).firstString;
    }

    /// <summary>Answers the message shown with its OK (yes) or No button.</summary>
    static void Answer(bool yes)
    {
        // Calls Message first, so an answer always waits for a box and fails if none shows.
        Message();
        if (yes) MessageBox.Instance.Set_OK();
        else MessageBox.Instance.Set_No();
    }

    /// <summary>Taps the button and runs until a scene is loaded and its objects have started; the scene's name.</summary>
    string LoadBy(BaseButton button)
    {
        // Cleared first so levels[0] is the scene this tap loaded; the frame after lets its
        // objects start.
        levels.Clear();
        Tap(button);
        Assert.True(UnityHost.RunUntil(() => levels.Count > 0, 30), button.name + " loaded no scene");
        UnityHost.Frame();
        return levels[0];
    }

    /// <summary>A tap on a button, as EZ GUI delivers it: a press, then the tap.</summary>
    static void Tap(BaseButton button)
    {
        // MenuScene.Tap is named in full: the unqualified name finds this method first, which
        // would call itself.
        Press(button);
        MenuScene.Tap(button);
    }

    /// <summary>The game runs on for half a second, and nothing logged an error or threw.</summary>
    static void AssertNoErrors()
    {
        // Run(0.5f) first, so errors raised after the last step are caught too.
        Run(0.5f);
        Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors));
    }

    static int[] TeamIds(MenuDataCenter center)
    {
        // Team places hold indices into CharacterInfo or -1; each is turned into the hero's chaId,
        // keeping -1, as in {0, 9, 2, -1}.
        return Array.ConvertAll(center.teamInfoIndex, i => i == -1 ? -1 : center.CharacterInfo[i].characterData.chaId);
    }

    static int[] Sorted(int[] ids)
    {
        // A copy is sorted, so the caller's array keeps its order.
        int[] copy = (int[])ids.Clone();
        Array.Sort(copy);
        return copy;
    }

    /// <summary>Loads the menus as the save-slot scene does (LevelLoader.Load_Menu) until the main menu is loaded.</summary>
    MenuDataCenter OpenMenus()
    {
        // Load_Menu loads the base menu and then the main menu; waiting for the main menu, within
        // 60, means both have loaded.
        levels.Clear();
        LevelLoader.instance.Load_Menu();
        Assert.True(UnityHost.RunUntil(() => levels.Contains(LevelLoader.mainMenuSceneName), 60));
        UnityHost.Frame();
        return MenuDataCenter.instance;
    }

    /// <summary>Scene 01.6_MainMenu: a button for each sub-menu.</summary>
    static Dictionary<GoToSubMenuButton.SubMenuList, GoToSubMenuButton> BuildMainMenuScene()
    {
        // Built inactive so every button is set up before any of them wakes; Record is added last.
        GameObject root = new GameObject("MainMenu");
        root.SetActive(false);
        Dictionary<GoToSubMenuButton.SubMenuList, GoToSubMenuButton> buttons = new Dictionary<GoToSubMenuButton.SubMenuList, GoToSubMenuButton>();
        foreach (GoToSubMenuButton.SubMenuList subMenu in new[] {
            GoToSubMenuButton.SubMenuList.Equip, GoToSubMenuButton.SubMenuList.Hero, GoToSubMenuButton.SubMenuList.Achievement,
            GoToSubMenuButton.SubMenuList.BigMap, GoToSubMenuButton.SubMenuList.SmallMap, GoToSubMenuButton.SubMenuList.System,
            GoToSubMenuButton.SubMenuList.Money, GoToSubMenuButton.SubMenuList.Record })
        {
            GoToSubMenuButton button = NewButton<GoToSubMenuButton>(root, subMenu.ToString());
            button.subMenu = subMenu;
            buttons[subMenu] = button;
        }
        root.SetActive(true);
        return buttons;
    }

    /// <summary>
    /// Scene 02_Menu_equip: the sub-menu icons (equipment, shop, money store) with their panels,
    /// the equipment menu and the shop, the gold shown and the menu facade (the tutorials' handle on them).
    /// </summary>
    static EquipScene BuildEquipScene()
    {
        // Panel names match the sub-menu icons by index: 0 Equip, 1 EquipStore, 2 MoneyStore, so
        // sub-menu 2 is the money store.
        GameObject root = new GameObject("EquipMenuScene");
        root.SetActive(false);
        EquipScene scene = new EquipScene();
        scene.panels = NewChild<UIPanelManager>(root, "Panels");
        scene.subMenus = NewChild<SubMenuIconManager>(root, "SubMenuIcons");
        string[] names = { "Equip", "EquipStore", "MoneyStore" };
        scene.subMenus.subMenuIcons = new SubMenuIcon[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            NewChild<UIPanel>(scene.panels.gameObject, names[i]);
            SubMenuIcon icon = NewChild<SubMenuIcon>(scene.subMenus.gameObject, names[i]);
            icon.panelButton = icon.gameObject.AddComponent<UIBtnChangePanel>();
            icon.panelButton.panelManager = scene.panels;
            icon.panelButton.panel = names[i];
            scene.subMenus.subMenuIcons[i] = icon;
        }
        scene.equip = BuildChangeEquipMenu(root);
        scene.equip.menuChangeButton = scene.subMenus.subMenuIcons[0];
        scene.store = BuildEquipStoreMenu(root);
        scene.store.menuChangeButton = scene.subMenus.subMenuIcons[1];
        // Sub-menu managers in icon order: the equipment menu with icon 0, the shop with icon 1.
        scene.subMenus.subMenus = new MenuManager[] { scene.equip, scene.store };
        MoneyUpdater gold = NewChild<MoneyUpdater>(root, "Gold");
        scene.gold = gold.moneyText = NewChild<SpriteText>(gold.gameObject, "Text");
        // The facade gets the icon manager and one facade for each sub-menu; the tests take its
        // buttons from these.
        MenuFacade facade = scene.facade = NewChild<MenuFacade>(root, "MenuFacade");
        facade.gameObject.tag = "MenuFacade";
        facade.subMenuIconManager = scene.subMenus;
        facade.equipMenu = NewChild<EquipMenuFacade>(facade.gameObject, "Equip");
        facade.equipMenu.changeEquipMenuManager = scene.equip;
        facade.equipStoreMenu = NewChild<EquipStoreMenuFacade>(facade.gameObject, "EquipStore");
        facade.equipStoreMenu.equipStoreMenuManager = scene.store;
        root.SetActive(true);
        return scene;
    }

    static ChangeEquipMenuManager BuildChangeEquipMenu(GameObject parent)
    {
        // Two drop boards: addToBagBoard takes icons worn or in a slot, wearEquipBoard takes bag
        // icons of equipment only; each props slot gets its own board for props.
        ChangeEquipMenuManager menu = NewChild<ChangeEquipMenuManager>(parent, "ChangeEquipMenu");
        GameObject go = menu.gameObject;
        menu.characterMenu = NewCharacterMenu(go);
        menu.heroInfoUIController = NewChild<HeroInfoUIController>(go, "HeroInfo");
        menu.heroInfoUIController.equipIconManager = NewIconManager<ItemIconManager>(menu.heroInfoUIController.gameObject, "Equips", ItemIcon.ItemState.inCharacter, 4);
        menu.heroInfoUIController.heroStage = NewChild<HeroStage>(menu.heroInfoUIController.gameObject, "HeroStage");
        menu.heroInfoUIController.attackValueText = NewChild<SpriteText>(menu.heroInfoUIController.gameObject, "Attack");
        menu.heroInfoUIController.protectValueText = NewChild<SpriteText>(menu.heroInfoUIController.gameObject, "Protect");
        menu.bag = NewWarehouse(go, "Bag", ItemIcon.ItemState.inBag);
        menu.addToBagBoard = NewDropBoard(go, "AddToBagBoard", ItemIcon.ItemState.inCharacter, ItemIcon.ItemState.inSlot);
        menu.wearEquipBoard = NewDropBoard(go, "WearEquipBoard", ItemIcon.ItemState.inBag);
        menu.wearEquipBoard.allowedTypes = new[] { DraggableIconButton.IconType.Equip };
        menu.propsSlotManager = NewIconManager<PropsSlotManager>(go, "PropsSlots", ItemIcon.ItemState.inSlot, 3);
        foreach (ItemIcon slot in menu.propsSlotManager.GetComponentsInChildren<ItemIcon>(true))
        {
            ItemSlotDropBoard board = NewChild<ItemSlotDropBoard>(slot.gameObject, "DropBoard");
            board.slotIcon = slot;
            board.allowedTypes = new[] { DraggableIconButton.IconType.Props };
        }
        // The comparison marks the bag's equipment icons.
        menu.itemCompare = NewChild<ItemCompare>(go, "Compare");
        menu.itemCompare.itemIconParents = menu.bag.itemIconManager.transform;
        menu.itemCompare.enableItemType = ItemTable.ItemType.Equip;
        menu.selectingInfoBoard = NewInfoBoard(go);
        menu.plusButton = NewButton<PlusButton>(go, "Plus");
        menu.plusButton.plusSprite = NewChild<PackedSprite>(menu.plusButton.gameObject, "Sprite");
        return menu;
    }

    static EquipStoreMenuManager BuildEquipStoreMenu(GameObject parent)
    {
        // bagDropboard takes store icons (a purchase) and storeDropboard takes bag icons; the sell
        // and buy buttons are two-state buttons with their own icon sprites.
        EquipStoreMenuManager menu = NewChild<EquipStoreMenuManager>(parent, "EquipStoreMenu");
        GameObject go = menu.gameObject;
        menu.characterMenu = NewCharacterMenu(go);
        menu.bag = NewWarehouse(go, "Bag", ItemIcon.ItemState.inBag);
        menu.store = NewWarehouse(go, "Store", ItemIcon.ItemState.inStore);
        menu.bagDropboard = NewDropBoard(go, "BagBoard", ItemIcon.ItemState.inStore);
        menu.storeDropboard = NewDropBoard(go, "StoreBoard", ItemIcon.ItemState.inBag);
        menu.sellButton = NewButton<EventTwoStateButton>(go, "Sell");
        menu.sellButton.superIconSprite = NewIconSprite(menu.sellButton.gameObject, "Icon");
        menu.buyButton = NewButton<EventTwoStateButton>(go, "Buy");
        menu.buyButton.superIconSprite = NewIconSprite(menu.buyButton.gameObject, "Icon");
        menu.resetStoreButton = NewButton<EventButton>(go, "Restock");
        // Here the comparison marks the store's equipment icons.
        menu.itemCompare = NewChild<ItemCompare>(go, "Compare");
        menu.itemCompare.itemIconParents = menu.store.itemIconManager.transform;
        menu.itemCompare.enableItemType = ItemTable.ItemType.Equip;
        menu.selectingInfoBorad = NewInfoBoard(go);
        return menu;
    }

    /// <summary>The scrolling list of heroes, with its hero icon prefab.</summary>
    static CharacterMenu NewCharacterMenu(GameObject parent)
    {
        // The hero icon prefab carries its own UIButton; the selection controller lets one hero be
        // chosen at a time.
        CharacterMenu menu = NewChild<CharacterMenu>(parent, "Characters");
        GameObject iconPrefab = UnityHost.NewPrefab("CharacterIcon");
        menu.iconPrefab = iconPrefab.AddComponent<CharacterIcon>();
        menu.iconPrefab.inputDetectButton = iconPrefab.AddComponent<UIButton>();
        menu.uiScrollList = NewChild<UIScrollList>(menu.gameObject, "List");
        menu.selectionController = menu.gameObject.AddComponent<SingleSelectionController>();
        return menu;
    }

    /// <summary>A warehouse of 4 icons a page, with two pages for equipment and one for props.</summary>
    static ItemWarehouse NewWarehouse(GameObject parent, string name, ItemIcon.ItemState state)
    {
        // Three page buttons: two equipment pages and one props page; BagIcon searches them in
        // this order.
        ItemWarehouse warehouse = NewChild<ItemWarehouse>(parent, name);
        warehouse.itemIconManager = NewIconManager<ItemIconManager>(warehouse.gameObject, "Icons", state, 4);
        warehouse.buttonPageMenu = NewChild<ButtonPageMenu>(warehouse.gameObject, "Pages");
        PageIconManager pages = NewChild<PageIconManager>(warehouse.buttonPageMenu.gameObject, "PageIcons");
        pages.iconParent = pages.gameObject;
        NewButton<PageIcon>(pages.gameObject, "EquipPage1").itemTypeInPage = ItemTable.ItemType.Equip;
        NewButton<PageIcon>(pages.gameObject, "EquipPage2").itemTypeInPage = ItemTable.ItemType.Equip;
        NewButton<PageIcon>(pages.gameObject, "PropsPage").itemTypeInPage = ItemTable.ItemType.Props;
        warehouse.buttonPageMenu.pageIconManager = pages;
        return warehouse;
    }

    static T NewIconManager<T>(GameObject parent, string name, ItemIcon.ItemState state, int count) where T : ItemIconManager
    {
        // Creates count icons named after the manager plus an index, such as Equips0 to Equips3,
        // all under the manager's object, which is also its icon parent.
        T manager = NewChild<T>(parent, name);
        manager.state = state;
        manager.iconParent = manager.gameObject;
        for (int i = 0; i < count; i++)
            NewItemIcon(manager.gameObject, name + i);
        return manager;
    }

    /// <summary>An item icon: its sprite, its property sprites and its drag controller, whose button takes the icon's input.</summary>
    static ItemIcon NewItemIcon(GameObject parent, string name)
    {
        // The icon's input button is the UIButton on the drag object, the same object whose drag
        // button Drag drives.
        ItemIcon icon = NewChild<ItemIcon>(parent, name);
        icon.superIconSprite = NewIconSprite(icon.gameObject, "Icon");
        icon.properties = NewChild<IconPropertyManager>(icon.gameObject, "Properties");
        icon.properties.properyPrefabs = new[] { PropertyPrefab(PropertySprite.IconProperty.unused), PropertyPrefab(PropertySprite.IconProperty.compareResult) };
        DragIconController drag = NewChild<DragIconController>(icon.gameObject, "Drag");
        drag.dragButton = drag.gameObject.AddComponent<DragButton>();
        drag.gameObject.AddComponent<MeshRenderer>();
        NewIconSprite(drag.gameObject, "DragSprite").gameObject.AddComponent<DragSprite>();
        icon.dragController = drag;
        icon.inputDetectButton = drag.GetComponent<UIButton>();
        return icon;
    }

    /// <summary>A property sprite prefab (the marks the comparison shows on an item icon).</summary>
    static PropertySprite PropertyPrefab(PropertySprite.IconProperty property)
    {
        // The prefab is named after its property and tagged with it.
        PropertySprite sprite = UnityHost.NewPrefab(property.ToString()).AddComponent<PropertySprite>();
        sprite.property = property;
        return sprite;
    }

    static SuperIconSprite NewIconSprite(GameObject parent, string name)
    {
        // An empty element list, so the icon sprite has nothing to build from.
        SuperIconSprite sprite = NewChild<SuperIconSprite>(parent, name);
        sprite.elementPrefabs = new SuperIconElement[0];
        return sprite;
    }

    static ItemIconDropBoard NewDropBoard(GameObject parent, string name, params ItemIcon.ItemState[] states)
    {
        // Every drop board built here takes equipment and props; processStates limits which icons
        // it acts on, and callers narrow the types further where needed.
        ItemIconDropBoard board = NewChild<ItemIconDropBoard>(parent, name);
        board.allowedTypes = new[] { DraggableIconButton.IconType.Equip, DraggableIconButton.IconType.Props };
        board.processStates = states;
        return board;
    }

    static SelectingInfoBoard NewInfoBoard(GameObject parent)
    {
        // The name, price and plus-price texts that the menus fill when an icon is selected.
        SelectingInfoBoard board = NewChild<SelectingInfoBoard>(parent, "InfoBoard");
        board.nameText = NewChild<SpriteText>(board.gameObject, "Name");
        board.moneyText = NewChild<SpriteText>(board.gameObject, "Money");
        board.plusMoneyText = NewChild<SpriteText>(board.gameObject, "PlusMoney");
        return board;
    }
}
