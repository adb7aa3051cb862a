using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameTest.MenuScene;

/// <summary>The big and small maps, the map paths and the GM console.</summary>
public class MapTests : GameTest
{
    [Fact]
    public void BigMapOpenedChapterLeadsToItsSmallMapLockedOneDoesNot()
    {
        EnterMenus(105);
        BigMapMenuManager bigMap = LoadBigMap(Scenes);
        BigMapButton chapter2 = bigMap.mapButtons[1], chapter3 = bigMap.mapButtons[2];
        Assert.True(LevelLoader.instance.loading.IsHidden());
        Assert.False(chapter2.IsLocked);
        Assert.True(chapter3.IsLocked);

        // A locked chapter can still be made the current one, but a second press must not open it.
        // The second run of time leaves room for a load that should never start.
        PressThenFrame(chapter3);
        PressThenFrame(chapter3);
        Run(1f);
        Assert.Same(chapter3, bigMap.CurMapButton);
        Assert.Equal(LevelLoader.bigMapSceneName, Application.loadedLevelName);

        // The first press makes chapter 2 current, and the second press opens its small map.
        // smallMapID is zero-based, so chapter 2 is 1.
        PressThenFrame(chapter2);
        Assert.Same(chapter2, bigMap.CurMapButton);
        PressThenFrame(chapter2);
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.smallMapSceneName, 30));
        Assert.Equal(1, LevelLoader.instance.smallMapID);
        Assert.Equal(1, BigMapMenuManager.curSmallMapID);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MoverWalksThePathNodeByNodeAlongTheNextHopTable()
    {
        EnterMenus(105);
        BigMapMenuManager bigMap = LoadBigMap(Scenes);
        MapMover mover = bigMap.mapMover;
        MapPathNode[] nodes = mover.mapPath.mapPathNodes;
        Assert.Equal(nodes[0].Position, mover.transform.position);

        // From chapter 1 (node 0) to chapter 2 (node 3): through 1 and 2, not the long way by 4.
        PressThenFrame(bigMap.mapButtons[1]);
        // The route 0-1-2-3 costs 100 + 100 + 100 = 300. The detour 0-4-3 costs 200 + 300 = 500,
        // so the next-hop table must pick the first route.
        Assert.Equal(new[] { nodes[1], nodes[2], nodes[3] }, Walk(mover));
        Assert.Equal(nodes[3].Position, mover.transform.position);
        UnityHost.Frame();
        // The leader is at the chapter, facing the way of the last leg (from node 2 to 3).
        Assert.Equal(nodes[3].Position, bigMap.charController.transform.position);
        // The last leg runs from (100,0,100) to (100,0,0). Its direction is (0,0,-1), which is
        // Vector3.back.
        Assert.True(Vector3.Distance(Vector3.back, bigMap.charController.transform.forward) < 0.01f);

        // Back towards chapter 1 (3, 2, 1, 0); on the way, chapter 3 (node 2) is chosen instead:
        // the mover ends its leg to node 1, then takes the next hop from there.
        PressThenFrame(bigMap.mapButtons[0]);
        // The mover sets off from node 3 by 2 and 1. After this time it is on the leg toward node
        // 1, and the next asserts depend on that.
        Run(1.5f);
        Assert.Same(nodes[1], mover.targetNode);
        PressThenFrame(bigMap.mapButtons[2]);
        // Walk's first entry is node 1 because the leg in progress is finished before the new
        // route starts.
        Assert.Equal(new[] { nodes[1], nodes[2] }, Walk(mover));
        Assert.Equal(nodes[2].Position, mover.transform.position);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SmallMapOpenStageIsSelectedThenSentToBattleLockedStageDoesNotStart()
    {
        // With 102 passed, stage 103 (index 2) is current, 101 is checked and 104 (index 3) is
        // locked. Index i holds stage 101 + i.
        EnterMenus(102);
        SmallMapMenuManager smallMap = LoadSmallMap(Scenes, 0);
        SmallMapButton[] stages = Stages(smallMap, 0);
        Assert.True(LevelLoader.instance.loading.IsHidden());
        Assert.Same(stages[2], smallMap.CurMapButton);
        Assert.False(stages[2].properties.IsHidden(PropertySprite.IconProperty.selected));
        Assert.False(stages[0].properties.IsHidden(PropertySprite.IconProperty.checkedState));
        Assert.True(stages[3].IsLocked);

        PressThenFrame(stages[3]);
        PressThenFrame(stages[3]);
        Run(2f);
        Assert.Equal(LevelLoader.smallMapSceneName, Application.loadedLevelName);

        PressThenFrame(stages[0]);
        Assert.Same(stages[0], smallMap.CurMapButton);
        Assert.True(stages[2].properties.IsHidden(PropertySprite.IconProperty.selected));
        Assert.Equal(LevelLoader.smallMapSceneName, Application.loadedLevelName);

        SmallMapMover hero = smallMap.smallMaps[0].GetComponentInChildren<SmallMapMoverManager>().mover[0];
        Vector3 start = hero.transform.position;
        // A press on the current stage first walks the hero toward it. The battle scene loads only
        // after that, so one frame later the menu is still shown.
        PressThenFrame(stages[0]);
        UnityHost.Frame();
        Assert.Equal(LevelLoader.smallMapSceneName, Application.loadedLevelName);
        Assert.True(Vector3.Distance(hero.transform.position, stages[0].transform.position) < Vector3.Distance(start, stages[0].transform.position));
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.gameBuildSceneName, 90));
        // The icon's mapName is "Level0" plus its dataID, so 101 becomes "Level0101".
        Assert.Equal("Level0101", LevelLoader.instance.stageName);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void HiddenStagePassIsRecordedShownOnTheMapAndSurvivesASave()
    {
        // Chapter 2's stages are 201-205 and then the hidden 206 at index 5. It is open because
        // 205 is passed.
        EnterMenus(205);
        SmallMapButton treasure = Stages(LoadSmallMap(Scenes, 1), 1)[5];
        Assert.False(treasure.IsLocked);
        Assert.False(treasure.properties.IsHidden(PropertySprite.IconProperty.treasureMap));
        Assert.True(treasure.properties.IsHidden(PropertySprite.IconProperty.checkedState));

        PressThenFrame(treasure);
        PressThenFrame(treasure);
        WinTheBattle("Level0206");
        Assert.True(SmallMapMenuManager.IsPassedHiddenStage(206));
        // The record is kept for each stage, so another id stays unpassed.
        Assert.False(SmallMapMenuManager.IsPassedHiddenStage(408));
        // Winning a hidden stage does not move the main passed stage.
        Assert.Equal(205, PlayerData.passedStage);

        // The menus saved it; the next run reads it back and the map shows it passed.
        Restart();
        // EnterMenus reads slot 1 back before it sets the passed stage, so the hidden record here
        // can only come from the save.
        EnterMenus(205);
        Assert.True(SmallMapMenuManager.IsPassedHiddenStage(206));
        treasure = Stages(LoadSmallMap(Scenes, 1), 1)[5];
        Assert.False(treasure.properties.IsHidden(PropertySprite.IconProperty.checkedState));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ALaterChaptersBossAndHiddenStagesAreMarkedAndItsSecondHiddenStageOpensAfterItsFirst()
    {
        // Chapter 8 passed to its boss (807): its stages open and passed, the boss marked, the first hidden
        // stage open, the second (it needs the first) locked.
        EnterMenus(807);
        // Chapter 8 has 807 % 100 = 7 stages plus two hidden ones, which makes 9. Index 6 is the
        // boss 807, index 7 is 808 and index 8 is 809.
        SmallMapButton[] stages = Stages(LoadSmallMap(Scenes, 7), 7);
        Assert.Equal(9, stages.Length);
        for (int i = 0; i < 7; i++)
            Assert.False(stages[i].properties.IsHidden(PropertySprite.IconProperty.checkedState));
        Assert.False(stages[6].properties.IsHidden(PropertySprite.IconProperty.bossMap));
        Assert.False(stages[7].IsLocked);
        Assert.False(stages[7].properties.IsHidden(PropertySprite.IconProperty.treasureMap));
        Assert.True(stages[8].IsLocked);

        PressThenFrame(stages[7]);
        PressThenFrame(stages[7]);
        WinTheBattle("Level0808");
        stages = Stages(LoadSmallMap(Scenes, 7), 7);
        Assert.False(stages[8].IsLocked);
        Assert.False(stages[8].properties.IsHidden(PropertySprite.IconProperty.treasureMap));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void GMConsoleTogglesWithGSetsMoneyAddsAnItemAndSetsThePassedStage()
    {
        EnterMenus(0);
        UnityHost.Frame();
        Assert.Contains(GUI.controls, c => c.text == "ShowGMCommand");
        // G hides the whole console, so no control is drawn at all. A second G brings it back.
        UnityHost.PressKey(KeyCode.G);
        UnityHost.Frame();
        Assert.Empty(GUI.controls);
        UnityHost.PressKey(KeyCode.G);
        UnityHost.RunFrames(2);
        Clicks("ShowGMCommand");
        Clicks("GM Menu 2");
        Assert.Contains(GUI.controls, c => c.kind == "Window" && c.text.StartsWith("GM Menu 2"));

        UnityHost.TypeText("How Much Money Do I Have", "54321");
        Clicks("I think this number is better");
        Assert.Equal(54321 + 500, PlayerData.money); // and the 500 of achievement 10004 (10000 gold earned)

        UnityHost.TypeText("Item ID", "1010");
        Clicks("I'll get whatever I want");
        Assert.Contains(GUI.controls, c => c.text == "OKOK, I have already put it in your bag.");
        Assert.Contains(1010, MenuDataCenter.instance.playerItemBag.GetTotalItemID());

        UnityHost.TypeText("PassedMapID", "203");
        Clicks("Set");
        Assert.Equal(203, PlayerData.passedStage);

        // Off to a battle: the menus save the bag, and all of it is in the save slot.
        Clicks("Stage");
        // Stage 101 is played from the stage window. The save happens when the game leaves the
        // menus.
        Clicks("Play Level0101");
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.gameBuildSceneName, 30));
        Assert.Empty(UnityHost.Errors);
        // This calls Boot without EnterMenus because EnterMenus would overwrite the passed stage
        // read from the save.
        Restart();
        Boot();
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(54321 + 500, PlayerData.money);
        Assert.Equal(203, PlayerData.passedStage);
        // The leader's first weapon (put in the bag at the start), the new one, the heal potion.
        Assert.Equal(new[] { 1000, 1010, 900000 }, PlayerData.itemBag.ToArray());
    }

    [Fact]
    public void AfterAWinTheMapReopensOnTheSmallMapAndAfterAChaptersLastStageOnTheBigMapAtTheNewChapter()
    {
        // A new game starts its maps on the big map; the current chapter is chosen, one tap opens it.
        EnterMenus(103);
        // Load_MapMenu opens the big map for a new game. Chapter 1 is current, so a single press
        // opens its small map.
        BigMapMenuManager bigMap = LoadBigMap(Scenes, LevelLoader.instance.Load_MapMenu);
        Assert.Same(bigMap.mapButtons[0], bigMap.CurMapButton);
        SmallMapButton[] stages = Stages(LoadSmallMap(Scenes, 0, () => PressThenFrame(bigMap.mapButtons[0])), 0);
        // With 103 passed, stage 104 is already selected, so one press sends it to battle.
        Assert.True(stages[3].IsSelecting());
        PressThenFrame(stages[3]);
        WinTheBattle("Level0104");
        Assert.Equal(104, PlayerData.passedStage);

        // After a win in the middle of a chapter, Load_MapMenu reopens the small map on the next
        // stage, here the boss 105.
        stages = Stages(LoadSmallMap(Scenes, 0, LevelLoader.instance.Load_MapMenu), 0);
        Assert.True(stages[4].IsSelecting());
        Assert.False(stages[4].properties.IsHidden(PropertySprite.IconProperty.bossMap));
        PressThenFrame(stages[4]);
        WinTheBattle("Level0105");
        Assert.Equal(105, PlayerData.passedStage);

        // 105 is chapter 1's last stage, so the map opens on the big map with chapter 2 current.
        // The leader then walks from node 0 to node 3 and stops there.
        bigMap = LoadBigMap(Scenes, LevelLoader.instance.Load_MapMenu);
        Assert.Same(bigMap.mapButtons[1], bigMap.CurMapButton);
        Assert.False(bigMap.mapButtons[0].properties.IsHidden(PropertySprite.IconProperty.checkedState));
        Assert.True(bigMap.mapButtons[1].properties.IsHidden(PropertySprite.IconProperty.checkedState));
        Assert.False(LevelLoader.instance.needUnlockNewBigMap);
        Assert.True(UnityHost.RunUntil(() => !bigMap.mapMover.enabled, 150));
        Assert.Equal(bigMap.mapButtons[1].targetNode.Position, bigMap.mapMover.transform.position);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void GMStageWindowPassesStagesPlaysOneAndOpensItsSmallMapFromAnother()
    {
        EnterMenus(0);
        UnityHost.Frame();
        Clicks("ShowGMCommand");
        Clicks("Stage");
        Clicks("Chapter 2");
        Assert.Contains(GUI.controls, c => c.text == "Level0206 (Hidden)");
        // Passing 204 moves the main passed stage. Passing 206 only records the hidden stage, and
        // 205 is still shown without "Passed".
        Clicks("Pass 204");
        Clicks("Pass 206");
        UnityHost.Frame();
        Assert.Equal(204, PlayerData.passedStage);
        Assert.True(SmallMapMenuManager.IsPassedHiddenStage(206));
        Assert.Contains(GUI.controls, c => c.text == "Level0204 : Passed");
        Assert.Contains(GUI.controls, c => c.text == "Level0206 (Hidden) : Passed");
        Assert.Contains(GUI.controls, c => c.text == "Level0205");

        // From chapter 1's small map, chapter 2's.
        LoadSmallMap(Scenes, 0);
        // ClickButton alone runs no frame. LoadSmallMap is given an empty load because the click
        // has already started one.
        UnityHost.ClickButton("Go SmallMap 2");
        SmallMapButton[] stages = Stages(LoadSmallMap(Scenes, 1, () => { }), 1);
        // 205 is next after 204. The hidden 206 stays locked until 205 is passed, even though it
        // is recorded as passed.
        Assert.True(stages[4].IsSelecting());
        Assert.True(stages[5].IsLocked);

        // The console is kept with the menus: its stage window is still open on chapter 2.
        Clicks("Play Level0203");
        // The stage window is still open on chapter 2 after the scene change, which shows the
        // console is kept.
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.gameBuildSceneName, 30));
        Assert.Equal("Level0203", LevelLoader.instance.stageName);
        Assert.Equal(1, BigMapMenuManager.curSmallMapID);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void GMAchievementWindowCollectsACategoryAndListsWhatWasGot()
    {
        EnterMenus(0);
        UnityHost.Frame();
        Clicks("ShowGMCommand");
        Clicks("Achievement");
        // The counts are read from EquipmentTable, so the asserts follow the table's size.
        int weapons = EquipmentTable.weaponKeys.Length;
        // A new game holds its two heroes' first weapons.
        Assert.Contains(GUI.controls, c => c.text == "Weapon : 2 / " + weapons);
        Clicks("Collect Weapon");
        Clicks("List Weapon");
        Assert.Equal(new SortedSet<int>(EquipmentTable.weaponKeys), new SortedSet<int>(AchievementManager.weapon));
        // Collecting every weapon also gives the all-weapon achievement.
        Assert.Contains(AchievementLoader.GetAllWeapon, AchievementManager.playerAchievement);
        // The list text changes only in the OnGUI of a later frame.
        UnityHost.Frame();
        Assert.Contains(GUI.controls, c => c.text == "Weapon : " + weapons + " / " + weapons);
        Assert.Contains(GUI.controls, c => c.text == "1010 : Got");
        Assert.Contains(GUI.controls, c => c.text == "Achievement : 1 / " + AchievementLoader.DataCount);
        Assert.Contains(GUI.controls, c => c.text == AchievementLoader.GetAllWeapon.intID + " ");
        Assert.Contains(GUI.controls, c => c.text == "Armor : 2 / " + EquipmentTable.armorKeys.Length);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void GMConsoleTurnsDownWhatItCannotDo()
    {
        EnterMenus(0);
        UnityHost.Frame();
        Clicks("ShowGMCommand");
        Clicks("GM Menu 2");
        int money = PlayerData.money;
        // Input that is not a number is turned down, and the money must not change.
        UnityHost.TypeText("How Much Money Do I Have", "lots");
        Clicks("I think this number is better");
        Assert.Equal(money, PlayerData.money);
        Assert.Contains(GUI.controls, c => c.text == "FAILED: Oops! I think I can't agree with this number.");

        int[] bag = MenuDataCenter.instance.playerItemBag.GetTotalItemID();
        UnityHost.TypeText("Item ID", "12345");
        Clicks("I'll get whatever I want");
        Assert.Contains(GUI.controls, c => c.text == "FAILED: I don't have this item. Try another.");
        UnityHost.TypeText("Item ID", "sword");
        Clicks("I'll get whatever I want");
        Assert.Contains(GUI.controls, c => c.text == "FAILED: I said, \"Item ID\". Try again.");
        Assert.Equal(bag, MenuDataCenter.instance.playerItemBag.GetTotalItemID());

        // A full bag takes no more equipment.
        while (MenuDataCenter.instance.playerItemBag.add_ItemToBag(EquipmentTable.get_Equip(2000))) { }
        // Equipment 2000 is added until add_ItemToBag returns false, which leaves the bag full.
        bag = MenuDataCenter.instance.playerItemBag.GetTotalItemID();
        UnityHost.TypeText("Item ID", "1010");
        Clicks("I'll get whatever I want");
        Assert.Contains(GUI.controls, c => c.text == "FAILED: Looks like your bag is full! Don't be so greedy.");
        Assert.Equal(bag, MenuDataCenter.instance.playerItemBag.GetTotalItemID());

        UnityHost.TypeText("PassedMapID", "next");
        Clicks("Set");
        // A passed stage that is not a number leaves the 0 set by EnterMenus.
        Assert.Equal(0, PlayerData.passedStage);
        Assert.Empty(UnityHost.Errors);
    }

    // ---- scenes ----

    /// <summary>
    /// Boots, starts a new game in slot 1 with the given passed stage and enters the menus as the
    /// game does: the menu-data scene holds the base menu (MenuDataCenter, GM console), kept across scenes.
    /// </summary>
    void EnterMenus(int passedStage)
    {
        // The slot is read first, and the passed stage is set after it so the test's value wins.
        // The scene builder must be registered before the menus load.
        Boot();
        PlayerData.ReadFileSaveString(1);
        PlayerData.passedStage = passedStage;
        Scenes[LevelLoader.buildMenuDataSceneName] = () => BuildMenuData();
        ReturnToMenus();
    }

    /// <summary>Back to the menus (after a battle): the menu-data scene, then the main menu.</summary>
    static void ReturnToMenus()
    {
        LevelLoader.instance.Load_Menu();
        Assert.True(UnityHost.RunUntil(() => MenuDataCenter.instance != null && MenuDataCenter.instance.LoadDataCompelet
            && LevelLoader.instance.CurrentLevel == LevelLoader.mainMenuSceneName, 60));
    }

    /// <summary>Runs the frames until the mover stops; the nodes it headed for, in turn.</summary>
    static MapPathNode[] Walk(MapMover mover)
    {
        List<MapPathNode> walked = new List<MapPathNode>();
        Assert.True(UnityHost.RunUntil(() =>
        {
            // The target is added only when it changes, so a leg that lasts many frames counts
            // once. Walk stops when the mover disables itself.
            if (walked.Count == 0 || walked[walked.Count - 1] != mover.targetNode) walked.Add(mover.targetNode);
            return !mover.enabled;
        }, 300));
        return walked.ToArray();
    }

    /// <summary>The battle of the stage loads and is won; the game goes back to the menus.</summary>
    static void WinTheBattle(string stageName)
    {
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.gameBuildSceneName, 90));
        Assert.Equal(stageName, LevelLoader.instance.stageName);
        // Marks the loaded stage passed, then returns to the menus.
        PlayerData.SetPassedMap();
        ReturnToMenus();
    }

    /// <summary>Clicks a GM console button (the first of that text) in the next frame's OnGUI.</summary>
    static void Clicks(string button)
    {
        // The click is queued, and the following frame's OnGUI performs it.
        UnityHost.ClickButton(button);
        UnityHost.Frame();
    }
}
