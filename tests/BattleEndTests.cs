using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The end of a stage and what happens during it: victory (EXP, chests, gold, the save),
/// defeat (retry for gold, the consolation on the way back), pause and the way back to the menu,
/// props used in battle, and the story dialogues around an area.
/// </summary>
public class BattleEndTests : GameTest
{
    [Fact]
    public void VictorySharesTheExpOpensTheChestsAndKeepsGoldAndItemsInTheSave()
    {
        Boot();
        PlayerData.ReadFileSaveString(1);
        List<PC> party = BattleScene.Party(0, 9);
        party[0].Level = 19;
        party[0].EXPNow = 36000;
        BattleScene.Start(Stage(new[] { Chest(901, 0, 40), Chest(902, 1010, 1), EmptyChest(900) }, null,
            new BattleScene.Area(new BattleScene.Spawn(1001, 1, 2f) { bornCD = -1f })));
        GUIGameClear window = ClearWindow();
        PCControl knight = ChaData.charaControls[0];
        int money = PlayerData.money;

        StateControl.ClearEXP += 1990; // what the stage gave before its last monster (10)
        Kill(BattleScene.Monsters()[0]);
        Until(() => BattleScene.Shows(GUICamera.STATE_GameClear), 200);
        Assert.Equal(101, PlayerData.passedStage);
        Until(() => window.ReturnButton.activeSelf, 600);

        // 2000 EXP, 1000 each: the knight 36000 + 1000 passes 36480 (level 19) and changes class at 20;
        // the priest, in robe 102000 (+5% EXP), 1050: passes 75 and 350 and stays at level 3 with 625.
        Assert.Equal(new[] { 20, 3 }, party.ConvertAll(pc => pc.Level).ToArray());
        // Knight: 37000 - 36480 = 520 at level 20. Priest: 1050 - 75 - 350 = 625.
        Assert.Equal(new[] { 520, 625 }, party.ConvertAll(pc => pc.EXPNow).ToArray());
        Assert.Equal("20", window.PCLV[0].Text);
        Assert.Equal("Hero" + GoodGuyTable.get_GoodGuy(0).secondClassModelID + "(Clone)", knight.charaAnimation.name);
        Assert.Equal(0, StateControl.ClearEXP);
        Assert.Equal(1f, Time.timeScale);
        // The chests: the stage's cash (125 for 1-1), the gold box and the item (into the bag); the empty one isn't shown.
        Assert.Equal(3, StateControl.TreasureCount);
        Assert.True(window.Treasures[2].gameObject.activeSelf);
        Assert.False(window.Treasures[3].gameObject.activeSelf);
        Assert.Equal(money + 125 + 40, PlayerData.money);
        Assert.Equal((money + 165).ToString(), window.MoneyTotal.Text);
        Assert.Equal(new[] { 900000, 1010 }, PlayerData.itemBag.ToArray());
        Assert.True(window.ItemSlots[0].gameObject.activeSelf);
        Assert.False(window.ItemSlots[1].gameObject.activeSelf);
        Assert.True(window.Record[1].activeSelf); // nobody fell
        Assert.False(window.Record[0].activeSelf);

        // Back to the menu: no consolation after a win; the save holds the gold, items, levels and the stage.
        Tap(window.ReturnButton.GetComponent<ButtonReturn>());
        Until(() => Application.loadedLevelName == LevelLoader.buildMenuDataSceneName, 60);
        // A win adds nothing to the defeat popup list.
        Assert.Empty(NewDataChecker.newGameOverList);
        // Clearing the data and reading the save again shows the values come from the file, not
        // from memory.
        PlayerData.ResetData();
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(money + 165, PlayerData.money);
        Assert.Equal(new[] { 900000, 1010 }, PlayerData.itemBag.ToArray());
        Assert.Equal(new[] { 20, 3 }, PlayerData.PCList.ConvertAll(pc => pc.Level).ToArray());
        Assert.Equal(101, PlayerData.passedStage);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void DoubleGoldDoublesTheClearGoldAStageWonAgainGivesHalfAndAWinWithNobodyFallenTheBetterChests()
    {
        Boot();
        BattleScene.Party(0)[0].EquipID[3] = 301000; // an accessory worth 10% more gold, added to the boost
        int empty = EmptyChest(900);
        PlayerData.GoldDoubleFlag = true;
        int money = PlayerData.money;
        WinWithChests(new[] { Chest(901, 0, 40), empty, empty }, null);
        // 125 x 2.1 = 262.5, counted as 262; 40 x 2.1 = 84.
        Assert.Equal(money + 262 + 84, PlayerData.money); // x 2.1: 125 and 40

        // The same stage again, without double gold (whatever the last battle's boost was): half (of 1.1, x 0.55).
        // Nobody fell: the stage's better chests instead of its ordinary (empty) ones.
        PlayerData.GoldDoubleFlag = false;
        money = PlayerData.money;
        WinWithChests(new[] { empty, empty, empty }, new[] { Chest(901, 0, 40), empty, empty });
        // 125 x 0.55 = 68.75, counted as 69; 40 x 0.55 = 22.
        Assert.Equal(money + 69 + 22, PlayerData.money); // x 0.55: 125 and 40
        Assert.Equal(101, PlayerData.passedStage);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AChaptersLastStageAsksForTheBigMapAndChapterEightsForTheEnding()
    {
        Boot();
        LevelLoader loader = LevelLoader.instance;
        // One stage short: passing Level0105 moves passedStage to 105.
        PlayerData.passedStage = 104;
        loader.stageName = "Level0105";
        PlayerData.SetPassedMap();
        Assert.Equal(105, PlayerData.passedStage);
        Assert.True(loader.needEnterBigmap && loader.needUnlockNewBigMap && loader.needUpdateStroe);

        // Won again: the big map once more, but nothing new to unlock.
        loader.needEnterBigmap = loader.needUnlockNewBigMap = false;
        PlayerData.SetPassedMap();
        Assert.True(loader.needEnterBigmap);
        Assert.False(loader.needUnlockNewBigMap);

        // The last stage of chapter 8 asks for the ending, which the way back to the menu plays.
        loader.needEnterBigmap = false;
        loader.stageName = "Level0807";
        PlayerData.SetPassedMap();
        Assert.Equal(807, PlayerData.passedStage);
        Assert.True(loader.needEndingMovie);
        Assert.False(loader.needEnterBigmap);
        loader.Load_Menu();
        Until(() => Application.loadedLevelName == LevelLoader.endMovieSceneName, 30);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AFallenHeroGetsALesserShareAndATombAndTheTeamTheLesserChests()
    {
        Boot();
        List<PC> party = BattleScene.Party(0, 9);
        party[1].Level = PC.MaxLevel - 1;
        // This leaves the priest 100 short of the last level up. The 1000 won takes the priest
        // there, and the rest is capped at NextEXP[MaxLevel].
        party[1].EXPNow = EXPLists.NextEXP[PC.MaxLevel - 1] - 100;
        BattleScene.Start(Stage(new[] { Chest(901, 0, 40), EmptyChest(900), 900 }, new[] { Chest(902, 1010, 1), 900, 900 },
            new BattleScene.Area(new BattleScene.Spawn(1001, 1, 8f) { bornCD = -1f })));
        GUIGameClear window = ClearWindow();
        int money = PlayerData.money;

        Fall(ChaData.charaControls[0]);
        // After the knight falls its slot reads -1, while the priest keeps 0.
        Assert.Equal(new[] { -1, 0 }, ChaData.ControlsPreNum);
        // Set, not added: with the last monster's 10 it comes to 2000.
        StateControl.ClearEXP = 1990; // 2000 with the last monster's
        Kill(BattleScene.Monsters()[0]);
        Until(() => BattleScene.Shows(GUICamera.STATE_GameClear), 200);
        Until(() => window.ReturnButton.activeSelf, 600);

        // 1000 each: the fallen knight gets 80% of it (800: level 3 and 375); the priest stops at the highest level.
        Assert.Equal(new[] { 3, PC.MaxLevel }, party.ConvertAll(pc => pc.Level).ToArray());
        // 800 - 75 - 350 = 375 left at level 3.
        Assert.Equal(375, party[0].EXPNow);
        Assert.Equal(EXPLists.NextEXP[PC.MaxLevel], party[1].EXPNow);
        Assert.NotNull(GameObject.Find(window.TombStone.name + "(Clone)"));
        Assert.True(window.Record[0].activeSelf);
        Assert.False(window.Record[1].activeSelf);
        // Someone fell: the ordinary chests, not the better ones.
        Assert.Equal(money + 125 + 40, PlayerData.money);
        Assert.DoesNotContain(1010, PlayerData.itemBag);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AfterADefeatARetryForGoldRestartsFromTheAreaReachedWithTheExpEarned()
    {
        Boot();
        BattleScene.Party(0, 9);
        BattleScene.Start(TwoAreas());
        ReachSecondAreaAndFall();
        GUIGameOver over = (GUIGameOver)BattleScene.Window(GUICamera.STATE_GameOver);
        ButtonReTryMoney ask = RetryButtons(over);
        int exp = StateControl.ClearEXP;
        int money = PlayerData.money;
        Assert.Equal(BadGuyTable.get_BadGuy(1001).exp, exp);

        Tap(ask);
        Assert.True(ask.RetryMenu.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(103), ask.RetryString[0].Text);
        Assert.Equal(EXPLists.RetryMoney1[0].ToString(), ask.RetryString[2].Text);
        Assert.Equal(string.Empty, ask.RetryString[3].Text);
        Assert.True(ask.RetryButton[0].gameObject.activeSelf);

        Tap(ask.RetryButton[0].GetComponent<ButtonReTry>());
        Assert.Equal(money - EXPLists.RetryMoney1[0], PlayerData.money);
        Until(() => BattleScene.Shows(GUICamera.STATE_StartWhenRetry), 300);
        // The second area, the EXP so far, the whole party back; it waits for the player's tap.
        Assert.Equal(1, StateControl.AreaNow);
        Assert.Equal(exp, StateControl.ClearEXP);
        Assert.Equal(2, ChaData.charaControls.Length);
        Assert.All(ChaData.charaControls, pc => Assert.Equal(pc.GAME_MaxHp, pc.GAME_Hp));
        Assert.Equal(-1, StartGame.RetryStart);
        Assert.False(StateControl.isPlaying);
        Run(1f);
        // A second later the heroes still wait, because the area starts only on the tap below.
        Assert.False(ChaData.charaControls[0].AI.isActive);

        GameObject start = BattleScene.Window(GUICamera.STATE_StartWhenRetry).gameObject;
        // Here the retry start window has no button of its own, so the trigger and ButtonStart go
        // on the window object.
        start.AddComponent<ButtonTrigger>();
        Tap(start.AddComponent<ButtonStart>());
        Assert.True(StateControl.isPlaying);
        Assert.False(BattleScene.Shows(GUICamera.STATE_StartWhenRetry));
        Assert.True(ChaData.charaControls[0].AI.isActive);
        Assert.Equal(1002, Assert.Single(BattleScene.Monsters()).ID);
        Assert.Equal(money - EXPLists.RetryMoney1[0], PlayerData.money);

        // Too little gold: the price, a refusal and only the way out.
        Restart();
        Boot();
        BattleScene.Party(0);
        PlayerData.money = EXPLists.RetryMoney1[0] - 1;
        BattleScene.Start(TwoAreas());
        ReachSecondAreaAndFall();
        ask = RetryButtons((GUIGameOver)BattleScene.Window(GUICamera.STATE_GameOver));
        Tap(ask);
        Assert.Equal(EXPLists.RetryMoney1[0].ToString(), ask.RetryString[2].Text);
        Assert.Equal(TextTable.get_UITextByID(206), ask.RetryString[3].Text);
        Assert.False(ask.RetryButton[0].gameObject.activeSelf);
        // With the confirming button hidden, the cancel button moves to the centre.
        Assert.Equal(0f, ask.RetryButton[1].localPosition.x);
        Tap(ask.RetryButton[1]);
        Assert.False(ask.RetryMenu.activeSelf);
        Assert.Equal(EXPLists.RetryMoney1[0] - 1, PlayerData.money);
        // Enough gold the next time: the confirming button is back, and the other in its place.
        PlayerData.money = EXPLists.RetryMoney1[0];
        Tap(ask);
        Assert.True(ask.RetryButton[0].gameObject.activeSelf);
        Assert.Equal(3f, ask.RetryButton[1].localPosition.x);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ReturningToTheMenuAfterADefeatGivesGoldForTheAreasPassedAndAShareOfTheExp()
    {
        Boot();
        List<PC> party = BattleScene.Party(0, 9);
        party[1].EXPNow = 50;
        BattleScene.Start(TwoAreas());
        ReachSecondAreaAndFall();
        StateControl.ClearEXP = 100; // earned so far
        int money = PlayerData.money;
        ButtonReturn back = NewButton<ButtonReturn>(BattleScene.Window(GUICamera.STATE_GameOver).transform, "Return");

        Tap(back);
        Until(() => Application.loadedLevelName == LevelLoader.buildMenuDataSceneName, 60);
        // One area passed: the stage's defeat gold once; 100 EXP, 40 each (80% of half): the priest levels up.
        int gold = EXPLists.GameOverMoney1[0];
        Assert.Equal(money + gold, PlayerData.money);
        Assert.Equal(new[] { 1, 2 }, party.ConvertAll(pc => pc.Level).ToArray());
        // Half of 100 is 50, and 80% of that is 40. The knight's 40 stays under 75; the priest's
        // 50 + 40 = 90 passes it with 15 left.
        Assert.Equal(new[] { 40, 15 }, party.ConvertAll(pc => pc.EXPNow).ToArray());
        Assert.True(NewDataChecker.NeedShowPopUp);
        Assert.Equal(2, NewDataChecker.newGameOverList.Count);
        Assert.Equal(TextTable.get_UITextByID(107) + gold, NewDataChecker.newGameOverList[0].firstString);
        Assert.Equal(TextTable.get_UITextByID(108), ((MessageIconContent)NewDataChecker.newGameOverList[1]).secondString);
        Assert.Equal(1f, Time.timeScale);

        // Lost in the first area with nothing earned: no gold, no EXP, nothing to tell.
        Restart();
        Boot();
        party = BattleScene.Party(0);
        BattleScene.Start(TwoAreas());
        money = PlayerData.money;
        Fall(ChaData.charaControls[0]);
        Until(() => BattleScene.Shows(GUICamera.STATE_GameOver), 90);
        Tap(NewButton<ButtonReturn>(BattleScene.Window(GUICamera.STATE_GameOver).transform, "Return"));
        Until(() => Application.loadedLevelName == LevelLoader.buildMenuDataSceneName, 60);
        Assert.Equal(money, PlayerData.money);
        Assert.Equal(0, party[0].EXPNow);
        Assert.False(NewDataChecker.NeedShowPopUp);
        Assert.Empty(NewDataChecker.newGameOverList);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PauseStopsTimeAndTheBackKeyOffersTheWayToTheMenu()
    {
        Boot();
        BattleScene.Party(0);
        BattleScene.Start(new BattleScene.Area(new BattleScene.Spawn(1001, 2, 8f) { bornCD = -1f }));
        EnemyControl monster = BattleScene.Monsters()[0];
        ButtonPause pause = NewButton<ButtonPause>(BattleScene.Window(GUICamera.STATE_Gui).transform, "Pause");
        Run(0.3f);

        Tap(pause);
        Assert.True(BattleScene.Shows(GUICamera.STATE_Pause));
        Assert.Equal(0f, Time.timeScale);
        Vector3 at = monster.trans.position;
        Run(1f);
        Assert.Equal(at, monster.trans.position);
        Assert.True(BattleScene.Shows(GUICamera.STATE_Pause));
        Tap(pause);
        Assert.Equal(1f, Time.timeScale);
        // The pause window is hidden a frame after time runs again.
        UnityHost.Frame();
        Assert.False(BattleScene.Shows(GUICamera.STATE_Pause));
        Run(0.5f);
        Assert.NotEqual(at, monster.trans.position);

        // With GM commands on, the pause shows the GM list: its kill button kills the monsters and closes the pause.
        GMCommand.GMCommandEnabled = true;
        Tap(pause);
        GUIPause paused = (GUIPause)BattleScene.Window(GUICamera.STATE_Pause);
        Assert.True(paused.GMList.activeSelf);
        GMCommand.GMCommandEnabled = false; // (its numbers over the next monster need a GUINum, not in this scene)
        Tap(NewButton<ButtonGM>(paused.GMList.transform, "KillAll"));
        Assert.True(monster.isDead);
        Assert.Equal(1f, Time.timeScale);

        // The back key: the way back to the menu, time stopped; the back key again closes it.
        PressBack();
        GUIReturnMain ask = (GUIReturnMain)BattleScene.Window(GUICamera.STATE_ReturnMain);
        Assert.True(BattleScene.Shows(GUICamera.STATE_ReturnMain));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(TextTable.get_UITextByID(42), ask.ReturnMainString[2].Text);
        PressBack();
        Assert.False(BattleScene.Shows(GUICamera.STATE_ReturnMain));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(StateControl.isPlaying);

        PressBack();
        ButtonReturnMain yes = NewButton<ButtonReturnMain>(ask.transform, "Yes");
        Tap(yes);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(BattleScene.Shows(GUICamera.STATE_ReturnMain));
        Until(() => Application.loadedLevelName == LevelLoader.buildMenuDataSceneName, 60);
        Assert.Equal(PlayerData.GameProcessStep.others, PlayerData.gameProcessStep);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PropsHealBuffForTheirTimeOrBombTheMonstersAndAreUsedUp()
    {
        Boot();
        EquipmentTable.get_Equip(910000).addProperties[8] = 1f; // the buff's time (15 s), shortened
        PlayerData.props[0] = 900000;
        PlayerData.props[1] = 910000;
        PlayerData.props[2] = 920000;
        BattleScene.Party(0, 9);
        BattleScene.Start(new BattleScene.Area(
            new BattleScene.Spawn(1001, 1, 8f) { bornCD = -1f },
            new BattleScene.Spawn(1004, 1, 9f, 1f) { bornCD = -1f }));
        Transform icons = BattleScene.Window(GUICamera.STATE_Gui).transform;
        ButtonUseItem[] slots = new ButtonUseItem[3];
        for (int i = 0; i < 3; i++)
        {
            slots[i] = NewButton<ButtonUseItem>(icons, "Item" + i);
            slots[i].ItemNum = i;
        }
        PCControl knight = ChaData.charaControls[0], priest = ChaData.charaControls[1];
        Assert.True(((GUINormalIcons)BattleScene.Window(GUICamera.STATE_Gui)).ItemButton[0].gameObject.activeSelf);

        // Heal: half the team's HP back, up to the full HP; the prop is gone.
        knight.GAME_Reg = priest.GAME_Reg = 0f;
        knight.GAME_Hp = 100f;
        Tap(slots[0]);
        // Half the max HP, cut to an int, is added to 100 but never goes above the max.
        Assert.Equal(Mathf.Min(100 + (int)(knight.GAME_MaxHp * 0.5f), knight.GAME_MaxHp), knight.GAME_Hp);
        Assert.Equal(priest.GAME_MaxHp, priest.GAME_Hp);
        Assert.Equal(-1, PlayerData.props[0]);
        Assert.False(((GUINormalIcons)BattleScene.Window(GUICamera.STATE_Gui)).ItemButton[0].gameObject.activeSelf);
        float hp = knight.GAME_Hp;
        knight.GAME_Hp = 100f;
        Tap(slots[0]); // used up: nothing
        Assert.Equal(100f, knight.GAME_Hp);
        knight.GAME_Hp = hp;

        // Buff: attack x1.5 (defence x1) for its time, then back.
        float atk = knight.GAME_Atk, def = knight.GAME_Def;
        Tap(slots[1]);
        Assert.Equal(atk * 1.5f, knight.GAME_Atk);
        Assert.Equal(def, knight.GAME_Def);
        Assert.Equal(-1, PlayerData.props[1]);
        Run(1.2f);
        // After 1.2 s the shortened 1 s buff is over and its modifier is gone.
        Assert.Equal(atk, knight.GAME_Atk, 3);
        Assert.Null(knight.GetComponent<ChaStatusModifier>());

        // Bomb: the monsters die, a boss loses a tenth of its HP (through its defence).
        EnemyControl monster = BattleScene.Monsters().Find(m => m.ID == 1001), boss = BattleScene.Monsters().Find(m => m.ID == 1004);
        float bossHp = boss.GAME_Hp;
        Tap(slots[2]);
        Assert.True(monster.isDead);
        Assert.False(boss.isDead);
        Assert.Equal(bossHp - (boss.STA_MaxHp / 10) * Mathf.Max(0f, 1f - boss.GAME_DR), boss.GAME_Hp);
        Assert.Equal(new[] { -1, -1, -1 }, PlayerData.props);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AnAreasStoryShowsItsDialoguePageByPageAndTheAreaStartsAfterTheLast()
    {
        Boot();
        // '@' breaks the text in two, the second part shown on "more". All four languages hold the
        // same text, so the result is the same in any of them.
        TextTable.DialogData[9001] = new CountryInfo { TW = "Hold on@they come", CN = "Hold on@they come", EN = "Hold on@they come", JP = "Hold on@they come" };
        BattleScene.Party(0);
        BattleScene.Area area = new BattleScene.Area(new BattleScene.Spawn(1001, 1, 8f) { bornCD = -1f });
        area.setup = a =>
        {
            // The up and down places use DialogBack 0 and 2, and the centre uses 1, as the asserts
            // below check.
            Story<StoryStartManager>(a, Page(a, 1, 1001, GUIDialog.Dialog_Up), Page(a, 2, 9001, GUIDialog.Dialog_Down));
            Story<StoryEndManager>(a, Page(a, 1, 1004, GUIDialog.Dialog_Center));
        };
        // The stage is prepared before the scene loads, so the area with its stories is built on
        // load.
        BattleScene.Prepare(new BattleScene.Stage(area));
        LevelLoader.instance.Load_Game("Level0101");
        Until(() => BattleScene.Shows(GUICamera.STATE_Dialog), 300);
        GUIDialog dialog = (GUIDialog)BattleScene.Window(GUICamera.STATE_Dialog);
        ButtonDialog next = NewButton<ButtonDialog>(dialog.transform, "Next");
        ButtonNextDialog more = NewButton<ButtonNextDialog>(dialog.transform, "More");
        EnemyControl monster = BattleScene.Monsters()[0];

        // The first page, typed out; the area waits.
        Run(2f);
        Assert.True(dialog.DialogBack[0].activeSelf);
        Assert.Equal("Alan", dialog.DialogName[0].sprite.Text);
        Assert.Equal(TextTable.get_DialogTextByID(1001), dialog.DialogStr[0].sprite.Text);
        Assert.False(StateControl.isPlaying);
        Assert.False(monster.AI.isActive);

        // The second, lower page greys the first; its text has a break: the rest on "more".
        Tap(next);
        Run(1f);
        Assert.True(dialog.DialogBack[2].activeSelf);
        Assert.True(dialog.DialogGray[0].activeSelf);
        Assert.Equal("Rex", dialog.DialogName[2].sprite.Text);
        Assert.Equal("Hold on", dialog.DialogStr[2].sprite.Text);
        Assert.True(dialog.NextStringButton.activeSelf);
        Tap(more);
        Run(1f);
        Assert.Equal("they come", dialog.DialogStr[2].sprite.Text);
        Assert.False(dialog.NextStringButton.activeSelf);

        // After the last page the area starts.
        Tap(next);
        Assert.False(BattleScene.Shows(GUICamera.STATE_Dialog));
        Assert.True(StateControl.isPlaying);
        Assert.True(monster.AI.isActive && ChaData.charaControls[0].AI.isActive);

        // Cleared: the closing words first, then the victory.
        Kill(monster);
        Until(() => BattleScene.Shows(GUICamera.STATE_Dialog), 150);
        Run(2f);
        Assert.True(dialog.DialogBack[1].activeSelf);
        Assert.Equal(TextTable.get_DialogTextByID(1004), dialog.DialogStr[1].sprite.Text);
        Assert.False(BattleScene.Shows(GUICamera.STATE_GameClear));
        Tap(next);
        Until(() => BattleScene.Shows(GUICamera.STATE_GameClear), 150);
        Assert.False(BattleScene.Shows(GUICamera.STATE_Dialog));
        Assert.Empty(UnityHost.Errors);
    }

    // ---- helpers ----

    /// <summary>A stage whose RootArea opens these chests (ClearTreasure's DropBox ids) when won,
    /// or, if it has them, the better ones when nobody fell.</summary>
    static BattleScene.Stage Stage(int[] chests, int[] better, params BattleScene.Area[] areas)
    {
        BattleScene.Stage stage = new BattleScene.Stage(areas);
        // LosebyAllPCDead lets a stage be lost once every hero falls; ClearTreasure gives the
        // chests on a win.
        stage.rootRules = new[] { typeof(LosebyAllPCDead), typeof(ClearTreasure) };
        // This adds to the area's setup instead of replacing it. The ClearTreasure sits on the
        // area's parent, the root that carries rootRules.
        areas[0].setup += a =>
        {
            ClearTreasure treasure = a.transform.parent.GetComponent<ClearTreasure>();
            treasure.TreasureID = chests;
            // The better chests are switched on only when a list is given, so null keeps the
            // ordinary ones even when nobody falls.
            treasure.BetterTreasureByNoneDead = better != null;
            if (better != null) treasure.BetterTreasureID = better;
        };
        return stage;
    }

    /// <summary>A chest (a DropBox and its drop) that always holds this: gold (equipID 0) or an item.</summary>
    static int Chest(int id, int equipID, int amount)
    {
        DropTable.data[id] = new DropItem
        {
            totalProb = 100f, nothingProb = 0f, iconID = 2,
            itemDataArray = new[] { new DropItemData { equipID = equipID, numMin = amount, numMax = amount, possi = 100f } },
        };
        // The box and its drop share one id, so one number names both rows. With nothing at 0 of
        // 100, the box always yields that drop.
        DropBoxTable.data[id] = new DropBox { id = id, totalProb = 100f, nothingProb = 0f, dropBoxData = new[] { new DropBoxData { dropID = id, prob = 100f } } };
        return id;
    }

    /// <summary>A chest that holds nothing.</summary>
    static int EmptyChest(int id)
    {
        // Nothing is 100 of 100, so the box never yields anything, and the victory window leaves
        // its chest slot hidden.
        DropBoxTable.data[id] = new DropBox { id = id, totalProb = 100f, nothingProb = 100f, dropBoxData = new DropBoxData[0] };
        return id;
    }

    /// <summary>The victory window's parts the scene sets beyond its fields: the EXP bars' parts, sounds,
    /// the return button; its EXP bars fill faster than the default 2.5 s (a setting of the scene).</summary>
    static GUIGameClear ClearWindow()
    {
        GUIGameClear window = (GUIGameClear)BattleScene.Window(GUICamera.STATE_GameClear);
        // At 0.5 s a bar, the return button shows within the frames the tests wait for it.
        window.CountTimeperBar = 0.5f;
        foreach (ClearEXPBar bar in window.Bars)
            bar.Bar = new[] { Part<Transform>(bar.transform, "Back"), Part<Transform>(bar.transform, "Fill") };
        window.MoneyTotal.gameObject.AddComponent<AudioSource>();
        window.recordAnimation.gameObject.AddComponent<AudioSource>();
        // The trigger goes first, so Tap finds it on the return button and the ButtonReturn beside
        // it gets the release.
        window.ReturnButton.AddComponent<ButtonTrigger>();
        window.ReturnButton.AddComponent<ButtonReturn>();
        return window;
    }

    /// <summary>Wins a one-area stage with these chests, to the victory window's return button.</summary>
    static void WinWithChests(int[] chests, int[] better)
    {
        BattleScene.Start(Stage(chests, better, new BattleScene.Area(new BattleScene.Spawn(1001, 1, 2f) { bornCD = -1f })));
        GUIGameClear window = ClearWindow();
        Kill(BattleScene.Monsters()[0]);
        Until(() => BattleScene.Shows(GUICamera.STATE_GameClear), 200);
        Until(() => window.ReturnButton.activeSelf, 600);
    }

    static BattleScene.Stage TwoAreas()
    {
        return new BattleScene.Stage(
            new BattleScene.Area(new BattleScene.Spawn(1001, 1, 8f) { bornCD = -1f }),
            new BattleScene.Area(new BattleScene.Spawn(1002, 1, 8f) { bornCD = -1f }));
    }

    /// <summary>Clears the first area of TwoAreas and lets the whole party fall in the second.</summary>
    static void ReachSecondAreaAndFall()
    {
        Kill(BattleScene.Monsters()[0]);
        // Waiting for play to resume in area 1 makes the party fall in the second area, the one a
        // retry restarts from.
        Until(() => StateControl.AreaNow == 1 && StateControl.isPlaying, 300);
        // Each Fall takes the fallen hero out of charaControls, which is what ends this loop; the
        // revive offer is refused every time.
        while (ChaData.charaControls.Length > 0)
            Fall(ChaData.charaControls[0]);
        Until(() => BattleScene.Shows(GUICamera.STATE_GameOver), 90);
    }

    /// <summary>The defeat window's retry button, its menu and the confirming retry button.</summary>
    static ButtonReTryMoney RetryButtons(GUIGameOver over)
    {
        ButtonReTryMoney ask = NewButton<ButtonReTryMoney>(over.transform, "Retry");
        ask.RetryMenu = over.RetryCash.gameObject;
        ask.GrayBack = Part<Transform>(ask.RetryMenu.transform, "GrayBack");
        ask.RetryButton[0] = NewButton<ButtonReTry>(ask.RetryMenu.transform, "Yes").transform;
        ask.RetryButton[1] = NewButton<ButtonRetryCancel>(ask.RetryMenu.transform, "No").transform;
        // The cancel button starts at x 3. The tests check that it moves to 0 when the confirming
        // button hides, and back to 3 when it returns.
        ask.RetryButton[1].localPosition = new Vector3(3f, 0f, 0f);
        for (int i = 0; i < ask.RetryString.Length; i++)
            ask.RetryString[i] = Part<SpriteText>(ask.RetryMenu.transform, "Text" + i);
        return ask;
    }

    /// <summary>A story of dialogue pages on the area (ClipDialog each waiting for a tap, then ClipEnd).</summary>
    static void Story<T>(GameObject area, params StoryClip[] pages) where T : StoryManager
    {
        T story = area.AddComponent<T>();
        ClipEnd end = area.AddComponent<ClipEnd>();
        end.tar = story;
        // ClipEnd goes last and points at this story, so the story ends after its final page.
        story.Clips = new List<StoryClip>(pages) { end }.ToArray();
    }

    static StoryClip Page(GameObject area, int name, int text, int place)
    {
        ClipDialog page = area.AddComponent<ClipDialog>();
        page.DialogName = name;
        page.DialogString = text;
        page.DialogPlace = place;
        // Without AutoNext, each page waits for a tap on "Next".
        page.AutoNext = false;
        return page;
    }

    /// <summary>A part of a window: an object under it with this component.</summary>
    static T Part<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        // Every GameObject already has a Transform, so Part<Transform> returns that one instead of
        // adding a second.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>A battle GUI button: touched (FingerControl → ButtonTrigger), it sends OnButtonRelease to its script.</summary>
    static T NewButton<T>(Transform parent, string name) where T : Component
    {
        ButtonTrigger trigger = Part<ButtonTrigger>(parent, name);
        // The script goes on the trigger's own object, since Tap looks the ButtonTrigger up
        // through the button.
        return trigger.GetComponent<T>() ?? trigger.gameObject.AddComponent<T>();
    }

    static void Tap(Component button)
    {
        ButtonTrigger trigger = button.GetComponent<ButtonTrigger>();
        // Release after press: the release is what sends OnButtonRelease to the button's script.
        trigger.ButtonPress();
        trigger.ButtonRelease();
    }

    /// <summary>Runs until the condition holds (the errors logged, if it never does).</summary>
    static void Until(System.Func<bool> condition, int maxFrames)
    {
        // RunUntil gives false once maxFrames pass; the message then carries every error logged so
        // far.
        Assert.True(UnityHost.RunUntil(condition, maxFrames), string.Join("\n", UnityHost.Errors));
    }

    static void PressBack()
    {
        UnityHost.PressKey(KeyCode.Escape);
        // Two frames let the key be read and the window it opens or closes settle before the
        // caller's asserts.
        UnityHost.RunFrames(2);
    }

    static void Kill(EnemyControl monster)
    {
        // 99999 is meant to outlast any test monster's HP; the assert stops the test here if it
        // does not.
        monster.Hit(ChaData.charaControls[0], 99999f, 0f, Vector3.zero, false, 2f);
        Assert.True(monster.isDead);
    }

    /// <summary>A hero falls and the player turns the revive offer down.</summary>
    static void Fall(PCControl hero)
    {
        // The hit needs an attacker, so at least one monster must be on the field when a hero
        // falls.
        hero.Hit(BattleScene.Monsters()[0], 99999f, 0f, Vector3.zero, false, 2f);
        Until(() => BattleScene.Shows(GUICamera.STATE_HeroRevive), 90);
        ((GUIHeroRevive)BattleScene.Window(GUICamera.STATE_HeroRevive)).buttonCancel.OnButtonRelease();
    }
}
