/*
 * Tests that drive the game's start, its data tables and text lookups, and a save slot's full
 * cycle of a new game, saving, reloading and deleting. Every test calls Boot first, and the
 * tables, options and singletons are only read after that. The tests share static state through
 * PlayerData, SystemData, the tables and PlayerPrefs. So each test sets up the values it depends
 * on rather than trusting what an earlier test left behind. NewRecordButton builds a save-slot
 * button by hand, so the slot's title can be checked after a frame.
 */
using UnityEngine;
using Xunit;

/// <summary>The start, the data tables and text, save slots and system options.</summary>
public class StartAndDataTests : GameTest
{
    [Fact]
    public void StartLoadsTablesAndOptionsShowsLogoAndOpensSaveSlots()
    {
        // The table is cleared before the start, so the later non-null read of character 0 shows
        // that Boot loads the table again rather than keeping what was already there.
        new GameObject("table").AddComponent<GoodGuyTable>().Clear();
        System.Collections.Generic.List<string> levels = new System.Collections.Generic.List<string>();
        // Only one delegate instance is kept, so the same one can be removed in finally. Without
        // the removal, level loads in later tests would keep adding to this list.
        System.Action<string> onLoad = levels.Add;
        UnityHost.LevelLoaded += onLoad;
        try { Boot(); }
        finally { UnityHost.LevelLoaded -= onLoad; }

        // Exactly one level loads, and it is the save-slot scene, so the start goes straight there
        // with no other scene in between.
        Assert.Equal(new[] { LevelLoader.recordSceneName }, levels.ToArray());
        Assert.Null(GameObject.Find("Logo"));
        Assert.NotNull(LevelLoader.instance);
        Assert.NotNull(MessageBox.Instance);
        Assert.NotNull(MenuSoundManager.instance);
        Assert.NotNull(GoodGuyTable.get_GoodGuy(0));
        // No data folder yet: the default options, in the system's language.
        Assert.Equal((int)LanguageManager.Language.English, SystemData.languageID);
        Assert.Equal(LanguageManager.Language.English, LanguageManager.instance.CurLanguage);
        Assert.True(SystemData.isBGMEnable);
        Assert.True(SystemData.isSoundEnable);
        // A text of the scene with a text id shows that text when it starts.
        LanguageChanger label = NewObject<SpriteText>("Label").gameObject.AddComponent<LanguageChanger>();
        label.textID = (int)TEXT_ID.OK;
        // One frame lets the LanguageChanger's start step run, which writes the text for its id
        // into the SpriteText.
        UnityHost.Frame();
        Assert.Equal("OK", label.GetComponent<SpriteText>().Text);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TablesAnswerShippedIdsAndTakeTheirOwnPathForUnknownOnes()
    {
        // On a device whose locale writes decimals with a comma, the data's decimals read the same.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // German culture uses a comma as its decimal separator. The expected fractional values
        // hold only if the tables read their decimals the same way under any current culture. The
        // finally restores the culture so other tests are unaffected.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Boot();
            Assert.Equal(1.5f, GoodGuyTable.get_GoodGuy(0).aSpd);
            Assert.Equal(1.5f, BadGuyTable.get_BadGuy(1001).chaHeight);
            Assert.Equal(0.1f, EquipmentTable.get_Equip(301000).AddMoney);
            Assert.Equal(3.5f, MonsterAITable.get_MonsterAI(1).EscapeTime);
            Assert.Equal(1.2f, ActiveSkillTable.get_ActiveSkill(200).powPercent);
            Assert.Equal(1.1f, PassiveSkillTable.get_PassiveSkill(100000).HPPercent);
            Assert.Equal(1.5, VVTable.get_VVDouble("GoldRate"));
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }

        Assert.Equal(9, GoodGuyTable.get_GoodGuy(9).chaId);
        // Each table answers an unknown id with null rather than an exception, so callers must
        // check the result.
        Assert.Null(GoodGuyTable.get_GoodGuy(12345));
        Assert.NotNull(BadGuyTable.get_BadGuy(1001));
        Assert.Null(BadGuyTable.get_BadGuy(12345));
        Assert.Equal(900000, EquipmentTable.get_Equip(900000).ItemID);
        Assert.Null(EquipmentTable.get_Equip(12345));
        Assert.NotNull(ActiveSkillTable.get_ActiveSkill(200));
        Assert.Null(ActiveSkillTable.get_ActiveSkill(12345));
        Assert.Equal(0, PassiveSkillTable.get_PassiveSkill(100000).AddAttack);
        Assert.NotNull(MonsterAITable.get_MonsterAI(BadGuyTable.get_BadGuy(1001).AIID));
        Assert.Equal(101, StageTypeTable.get_StageType(102).neededMapID);
        Assert.NotNull(DropBoxTable.get_DropBox(0));
        Assert.NotNull(AchievementLoader.GetData(10001));

        TextTable.tempCountry = 3;
        Assert.Equal("OK", TextTable.UITextByID[TEXT_ID.OK]);
        Assert.NotEqual(string.Empty, TextTable.get_CharacterTextByID(GoodGuyTable.get_GoodGuy(0).nameID));
        // An unknown UI text id gives an empty string, not null.
        Assert.Equal(string.Empty, TextTable.get_UITextByID(99999));
    }

    [Fact]
    public void SaveSlotStartsNewGameKeepsProgressAndIsDeleted()
    {
        Boot();
        // The step is set to starting first, so the switch to newRecord can only come from reading
        // the empty slot.
        PlayerData.gameProcessStep = PlayerData.GameProcessStep.starting;

        PlayerData.ReadFileSaveString(2);
        Assert.Equal(PlayerData.GameProcessStep.newRecord, PlayerData.gameProcessStep);
        Assert.Equal(PlayerData.defaultMoney, PlayerData.money);
        Assert.Equal(new[] { 0, 9 }, PlayerData.PCList.ConvertAll(pc => pc.ChaID).ToArray());
        Assert.Equal(new[] { 900000 }, PlayerData.itemBag.ToArray());
        // In the team, -1 marks an empty place. A new game fills the first two places with PCList
        // entries 0 and 1.
        Assert.Equal(new[] { 0, 1, -1, -1 }, PlayerData.team);

        PlayerData.money = 4321;
        PlayerData.passedStage = 103;
        PlayerData.itemBag.Add(1000);
        PlayerData.props[1] = 910000;
        PlayerData.team[2] = 2;
        PlayerData.PCList.Add(PlayerData.BuildPCData(1, false));
        PlayerData.PCList[0].Level = 7;
        PlayerData.gameProcessStep = PlayerData.GameProcessStep.others;
        PlayerData.SavePlayerData();

        // ResetData clears the in-memory copy, so every value checked below must come back from
        // what SavePlayerData stored.
        PlayerData.ResetData();
        PlayerData.ReadFileSaveString(2);
        Assert.Equal(4321, PlayerData.money);
        Assert.Equal(103, PlayerData.passedStage);
        Assert.Equal(new[] { 900000, 1000 }, PlayerData.itemBag.ToArray());
        Assert.Equal(910000, PlayerData.props[1]);
        Assert.Equal(new[] { 0, 1, 2, -1 }, PlayerData.team);
        Assert.Equal(new[] { 0, 9, 1 }, PlayerData.PCList.ConvertAll(pc => pc.ChaID).ToArray());
        Assert.Equal(7, PlayerData.PCList[0].Level);
        Assert.Equal(PlayerData.GameProcessStep.others, PlayerData.gameProcessStep);
        // The stored string under the slot's key does not hold the money as plain digits.
        Assert.DoesNotContain("4321", PlayerPrefs.GetString("PlayerData2"));

        // The slot's title: the leader's icon, the money and the play time.
        RecordButton slot = NewRecordButton(2);
        UnityHost.Frame();
        Assert.Equal(GoodGuyTable.get_GoodGuy(0).iconID, slot.recordInfo.transform.GetComponentInChildren<PackedSprite>().curFrame);
        Assert.Equal("4321", slot.recordInfo.moneyText.Text);
        // The time reads as hours:minutes:seconds, so 5 seconds of play shows as "00:00:05". This
        // expectation holds only while gameTimeSpan stays under a minute.
        Assert.Equal("00:00:" + ((int)PlayerData.gameTimeSpan).ToString("00"), slot.recordInfo.timeText.Text);

        // After deletion, reading the slot again behaves as on an empty slot, and the slot
        // button's own key is gone too.
        PlayerData.DeleteSavedFile(2);
        PlayerData.ReadFileSaveString(2);
        Assert.Equal(PlayerData.GameProcessStep.newRecord, PlayerData.gameProcessStep);
        Assert.Equal(PlayerData.defaultMoney, PlayerData.money);
        Assert.False(PlayerPrefs.HasKey("RecordButton2"));
    }

    /// <summary>A save-slot button as the save-slot scene holds it.</summary>
    static RecordButton NewRecordButton(int slot)
    {
        // The object stays inactive while its fields are wired. Components added to an inactive
        // GameObject do not get Awake or OnEnable until SetActive(true), so they first run with
        // every reference already set.
        GameObject go = new GameObject("RecordButton" + slot);
        go.SetActive(false);
        RecordButton button = go.AddComponent<RecordButton>();
        button.fileSaveID = slot;
        button.inputDetectButton = go.AddComponent<UIButton>();
        button.deleteRecordButton = NewChild<UIButton>(go, "Delete");
        RecordInfo info = NewChild<RecordInfo>(go, "Info");
        info.headIconPrefab = UnityHost.NewPrefab("Head").AddComponent<PackedSprite>();
        info.headOutline = NewChild<PackedSprite>(info.gameObject, "Outline");
        info.moneyIcon = NewChild<PackedSprite>(info.gameObject, "MoneyIcon");
        // The info and the button point to the same delete button rather than to two separate
        // ones.
        info.deleteButton = button.deleteRecordButton;
        info.nameText = NewChild<SpriteText>(info.gameObject, "Name");
        info.nameText.gameObject.AddComponent<LanguageChanger>();
        info.timeText = NewChild<SpriteText>(info.gameObject, "Time");
        info.moneyText = NewChild<SpriteText>(info.gameObject, "Money");
        info.newGameText = NewChild<SpriteText>(info.gameObject, "NewGame");
        button.recordInfo = info;
        go.SetActive(true);
        return button;
    }
}
