using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameTest.MenuScene;

/// <summary>
/// Purchases and outside services outside battle: the paid features of the menus (double gold, god
/// mode, gold pack, small- and big-map unlocks), the money store, Facebook, the web site and the news.
/// </summary>
public class PurchaseTests : GameTest, IDisposable
{
    readonly List<string> log = new List<string>();
    DoubleGoldOpen doubleGold;
    UnLockGodMode godMode;
    ButtonUnLockGodMode godModeButton;

    public PurchaseTests()
    {
        UnityHost.LogMessage += OnLog;
        // Cleared so the URL assertions only see what this test opened.
        Application.openedURLs.Clear();
    }

    void IDisposable.Dispose()
    {
        // Resets billing to the non-paying answer so a failed assertion cannot leave later tests
        // paying; then drops the log handler and runs the base fixture's Dispose.
        IABBinding.answerForTest = IABAnswer.Unpaid;
        UnityHost.LogMessage -= OnLog;
        Dispose();
    }

    void OnLog(LogType type, string message) { log.Add(message); }

    [Fact]
    public void MainAndSkillMenuFeaturesFailForAPlayerWhoDoesNotPay()
    {
        EnterMenus(104);
        int money = PlayerData.money;

        Tap(doubleGold);
        Assert.Equal(UIText(215), Shown());
        AnswerYesExpectingFailure();

        Tap(godMode);
        Assert.Equal(UIText(218), Shown());
        AnswerYesExpectingFailure();

        MainMenuHintChecker.instance.ConnectWaitCoinPackage();
        UnityHost.Frame();
        ExpectFailureShown();

        LoadHeroMenu();
        Tap(godModeButton);
        Assert.Equal(UIText(218), Shown());
        AnswerYesExpectingFailure();
        Assert.True(godModeButton.gameObject.activeSelf);

        Assert.Equal(money, PlayerData.money);
        Assert.False(PlayerData.GoldDoubleFlag);
        Assert.False(PlayerData.UnLockGodModeFlag);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MainAndSkillMenuFeaturesPaidGrantWhatTheyOfferAndAreSaved()
    {
        EnterMenus(104);
        int money = PlayerData.money;
        // The try/finally puts billing back to non-paying even when an assertion inside fails.
        IABBinding.answerForTest = IABAnswer.Paid;
        try
        {
            Tap(doubleGold);
            MessageBox.Instance.Set_OK();
            UnityHost.Frame();
            ExpectShownThenClose(216);
            Assert.True(PlayerData.GoldDoubleFlag);
            Assert.True(doubleGold.DoubleGoldImgOpen.activeSelf);
            Assert.False(doubleGold.DoubleGoldImgClose.activeSelf || doubleGold.DoubleGoldLockImg.activeSelf);
            Tap(doubleGold);
            ExpectShownThenClose(217);

            Tap(godMode);
            MessageBox.Instance.Set_OK();
            UnityHost.Frame();
            ExpectShownThenClose(219);
            Assert.True(PlayerData.UnLockGodModeFlag);
            Assert.True(godMode.Unlockgodmodeimgopen.activeSelf);
            // God mode makes each character's first learned active skill its activeSkill1ID.
            Assert.All(MenuDataCenter.instance.CharacterInfo, cda => Assert.Equal(cda.characterData.activeSkill1ID, cda.LearnedActiceSkills[0]));
            Tap(godMode);
            ExpectShownThenClose(220);

            MainMenuHintChecker.instance.ConnectWaitCoinPackage();
            UnityHost.Frame();
            ExpectShownThenClose(250);
            // The gold pack adds 3000 gold and nothing else.
            Assert.Equal(money + 3000, PlayerData.money);
        }
        finally { IABBinding.answerForTest = IABAnswer.Unpaid; }
        Assert.Empty(UnityHost.Errors);

        // Each purchase saved the slot: the next run reads it back.
        Restart();
        Boot();
        // Reads slot 1 back from the save written by the purchases.
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(money + 3000, PlayerData.money);
        Assert.True(PlayerData.GoldDoubleFlag);
        Assert.True(PlayerData.UnLockGodModeFlag);
        Assert.Equal(GoodGuyTable.get_GoodGuy(0).activeSkill1ID, PlayerData.PCList[0].LearnedActiveSkills[0]);

        // In the skill menu of another slot, the unlock button sells god mode too, then hides itself.
        Restart();
        EnterMenus(104, 2);
        LoadHeroMenu();
        IABBinding.answerForTest = IABAnswer.Paid;
        try
        {
            Tap(godModeButton);
            MessageBox.Instance.Set_OK();
            UnityHost.Frame();
        }
        finally { IABBinding.answerForTest = IABAnswer.Unpaid; }
        ExpectShownThenClose(219);
        Assert.True(PlayerData.UnLockGodModeFlag);
        // Once god mode is bought, the skill-menu button hides itself; after a failed purchase it
        // stayed active.
        Assert.False(godModeButton.gameObject.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MapUnlocksFailForAPlayerWhoDoesNotPayAndTheBigMapOnlySellsTheNextChapter()
    {
        VersionControl.Ver_OpenSmallMap = VersionControl.Ver_OpenBigMap = true;
        EnterMenus(104);

        SmallMapButton stage = Stages(LoadSmallMap(1), 1)[1];
        Assert.True(stage.IsLocked);
        // The first press chooses the stage; only the second press on a chosen, locked stage
        // offers it for sale.
        PressThenFrame(stage);
        PressThenFrame(stage);
        Assert.Equal(UIText(223), Shown());
        AnswerYesExpectingFailure();
        Assert.True(stage.IsLocked);

        BigMapMenuManager bigMap = LoadBigMap(Scenes, leader: false);
        BigMapButton chapter2 = bigMap.mapButtons[1], chapter3 = bigMap.mapButtons[2];
        // The big map opens at the chapter of the small map left: chapter 2, chosen; one more tap offers it.
        Assert.Same(chapter2, bigMap.CurMapButton);
        PressThenFrame(chapter2);
        Assert.Equal(UIText(226), Shown());
        AnswerYesExpectingFailure();
        Assert.True(chapter2.IsLocked);

        // Two chapters ahead: not for sale.
        PressThenFrame(chapter3);
        PressThenFrame(chapter3);
        MessageBox.Instance.Set_OK();
        UnityHost.Frame();
        ExpectShownThenClose(225);
        Assert.True(chapter3.IsLocked);
        // The refusal leaves the passed stage at 104 and keeps the big map loaded.
        Assert.Equal(104, PlayerData.passedStage);
        Assert.Equal(LevelLoader.bigMapSceneName, Application.loadedLevelName);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PaidSmallMapOpensItsStagesAndPaidBigMapOpensTheNextChapter()
    {
        VersionControl.Ver_OpenSmallMap = VersionControl.Ver_OpenBigMap = true;
        EnterMenus(102);
        SmallMapButton[] stages = Stages(LoadSmallMap(0), 0);
        Assert.True(stages[3].IsLocked && stages[4].IsLocked);
        PressThenFrame(stages[3]);
        PressThenFrame(stages[3]);
        IABBinding.answerForTest = IABAnswer.Paid;
        try
        {
            MessageBox.Instance.Set_OK();
            UnityHost.Frame();
        }
        finally { IABBinding.answerForTest = IABAnswer.Unpaid; }
        // Paying for stage 3 of chapter 0 moves the passed stage from 102 to 104.
        Assert.Equal(104, PlayerData.passedStage);
        Run(0.3f);
        Assert.Equal(UIText(224), Shown());
        // OK reloads the small map: every stage of the chapter but its boss is passed, the boss is open.
        stages = Stages(LoadSmallMap(0, MessageBox.Instance.Set_OK), 0);
        Assert.DoesNotContain(stages, s => s.IsLocked);
        Assert.True(stages[4].IsSelecting());

        BigMapMenuManager bigMap = LoadBigMap(Scenes, leader: false);
        BigMapButton chapter2 = bigMap.mapButtons[1];
        Assert.True(chapter2.IsLocked);
        PressThenFrame(chapter2);
        PressThenFrame(chapter2);
        IABBinding.answerForTest = IABAnswer.Paid;
        try
        {
            MessageBox.Instance.Set_OK();
            UnityHost.Frame();
        }
        finally { IABBinding.answerForTest = IABAnswer.Unpaid; }
        ExpectShownThenClose(227);
        // Paying for chapter 2 moves the passed stage to 204.
        Assert.Equal(204, PlayerData.passedStage);
        Assert.False(chapter2.IsLocked);
        Assert.True(chapter2.properties.IsHidden(PropertySprite.IconProperty.lockedState));
        // The chapter is open: the next tap enters its small map.
        PressThenFrame(chapter2);
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.smallMapSceneName, 30));
        // Chapter 2 is button index 1, so its small map id is 1.
        Assert.Equal(1, LevelLoader.instance.smallMapID);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MoneyStoreSellsNothingWhenBillingIsMissingOrThePurchaseIsCancelled()
    {
        EnterMenus(104);
        int money = PlayerData.money;
        SellingProduct product = LoadMoneyStore();
        Assert.Equal("10000 Gold", product.titleText.Text);
        Assert.Equal("0.99", product.priceText.Text);

        // No billing on this device: the store says purchases are not available, each time.
        for (int i = 0; i < 2; i++)
        {
            Tap(product);
            Assert.Equal(UIText(99), Shown());
            MessageBox.Instance.Set_OK();
            UnityHost.Frame();
            Assert.False(MoneyStore.Instance.Opened);
            Assert.False(MessageBox.Instance.IsShowing);
            Assert.False(BaseButton.StopAllInput);
        }

        // Billing answers, the player cancels at the market: the store says the purchase failed.
        IABBinding.answerForTest = IABAnswer.Cancelled;
        try
        {
            // The first tap checks billing; only after its OK does the store count as open, and
            // the second tap makes the purchase.
            Tap(product);
            MessageBox.Instance.Set_OK();
            UnityHost.Frame();
            Assert.True(MoneyStore.Instance.Opened);
            Tap(product);
        }
        finally { IABBinding.answerForTest = IABAnswer.Unpaid; }
        ExpectFailureShown();
        Assert.Equal(money, PlayerData.money);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MoneyStorePaidPurchaseAndTheOfferWallsRewardGiveTheirGoldAndSaveIt()
    {
        EnterMenus(104);
        int money = PlayerData.money;
        BuyPaid(LoadMoneyStore());
        // 10000 + 500 = 10500 gold: the product's 10000 plus the 500 reward of achievement 10004.
        Assert.Equal(money + 10000 + 500, PlayerData.money); // and the 500 of achievement 10004 (10000 gold earned)
        // The offer wall's reward, as Muneris hands it to the game's callback: its gold, thanked for.
        TordaVexCallback.instance.callback("offers", 500);
        ExpectShownThenClose(258);
        // The offer wall adds its 500: 10000 + 500 + 500 = 11000 in all.
        Assert.Equal(money + 11000, PlayerData.money);
        Assert.Empty(UnityHost.Errors);

        Restart();
        Boot();
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(money + 11000, PlayerData.money);
    }

    [Fact]
    public void MoneyStoresItemPageSellsALuckyBagWhoseItemsGoToTheBagAndAreSaved()
    {
        EnterMenus(104);
        // The market's item products: three iron swords (named by their text id); the store opens on its item page.
        IAPProductList bags = NewChild<IAPProductList>(MoneyStore.Instance.iapProductsItemParent = NewChild<Transform>(MoneyStore.Instance.gameObject, "Items").gameObject, "Default");
        // strTitle is a text id, so the product title is that equip text followed by " x 3" from
        // intCount.
        bags.products = new[] { new MoneyProduct { strProductID = "bag_swords", strTitle = "10001", strPrice = "2.99", intCount = 3 } };
        // Opens the store on its item page instead of the gold page.
        MoneyStoreStaff.isMoneyPage = false;
        int money = PlayerData.money, swords = Swords(MenuDataCenter.instance.playerItemBag.GetTotalItemID());
        SellingProduct product = LoadMoneyStore();
        Assert.Equal(TextTable.get_EquipTextByID(10001) + " x 3", product.titleText.Text);
        BuyPaid(product);
        // An item product adds items to the bag and leaves the gold as it was.
        Assert.Equal(money, PlayerData.money);
        Assert.Equal(swords + 3, Swords(MenuDataCenter.instance.playerItemBag.GetTotalItemID()));
        Assert.Empty(UnityHost.Errors);

        Restart();
        Boot();
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(swords + 3, Swords(PlayerData.itemBag.ToArray()));
    }

    /// <summary>
    /// Counts the entries of item id 1000, the id under which the three bought swords land.
    /// </summary>
    static int Swords(int[] items) { return Array.FindAll(items, id => id == 1000).Length; }

    [Fact]
    public void FacebookAndWebSiteButtonsAskForALoginAndPostOrOpenNothingWhenNotLoggedIn()
    {
        Boot();
        int money = PlayerData.money;
        AchievementData achievement = AchievementLoader.GetAllWeapon;
        GUIAchievement window = BuildAchievementWindow();
        ButtonFacebook facebook = window.facebookIcon.GetComponent<ButtonFacebook>();
        Assert.False(window.gameObject.activeSelf);
        window.ShowCompleteGUI(achievement);

        Tap(facebook);
        // Exactly one login-unavailable log, and no "not executed" log, is what a non-logged-in
        // tap must produce.
        Assert.Single(log, m => m == "Muneris Facebook: login is not available");
        Assert.DoesNotContain(log, m => m.Contains("not executed"));
        Assert.DoesNotContain(achievement.intID, AchievementManager.FBAchievement);
        Assert.True(window.facebookCheck.IsHidden());
        Assert.False(MessageBox.Instance.IsShowing);
        Assert.Equal(money, PlayerData.money);

        // An achievement already shared: the window says so and asks for no login.
        log.Clear();
        // Marks the achievement as already shared, so the next tap shows the message and never
        // reaches the login.
        AchievementManager.addToFacebook(achievement.intID);
        window.ShowCompleteGUI(achievement);
        Tap(facebook);
        Assert.Equal(UIText(89), Shown());
        Assert.DoesNotContain(log, m => m.StartsWith("Muneris Facebook"));

        // The web site: the Muneris version asks for the login first; the others open the site.
        WebSiteButton webSite = NewChild<WebSiteButton>(new GameObject("SystemMenu"), "WebSite");
        webSite.inputDetectButton = webSite.gameObject.AddComponent<UIButton>();
        // One frame starts the button before it is pressed.
        UnityHost.Frame();
        log.Clear();
        VersionControl.UseMuneris = true;
        PressThenFrame(webSite);
        Assert.Single(log, m => m == "Muneris Facebook: login is not available");
        Assert.Empty(Application.openedURLs);
        // Without that flag the button opens webHttp directly, with no login.
        VersionControl.UseMuneris = false;
        PressThenFrame(webSite);
        Assert.Equal(new[] { webSite.webHttp }, Application.openedURLs.ToArray());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void NewsButtonReadsItsAddressShowsTheReminderOpensTheLinkAndRemembersIt()
    {
        string reply = "3,http://news.example/item/3";
        List<string> requests = new List<string>();
        int port;
        // Port 0 makes the OS pick a free loopback port; the probe is stopped right away so the
        // HttpListener below can bind that same port.
        using (System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0))
        {
            probe.Start();
            port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        using (System.Net.HttpListener listener = new System.Net.HttpListener())
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The server runs on its own thread and answers every request with the current value
            // of reply, so changing reply later changes every following answer.
            System.Threading.Tasks.Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    System.Net.HttpListenerContext context;
                    // GetContext throws once the listener is stopped, which ends this loop and the
                    // task.
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(reply);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                    lock (requests) requests.Add(context.Request.Url.AbsolutePath + context.Request.Url.Query);
                }
            });
            string newsURL = "http://127.0.0.1:" + port + "/fso_web/api/fso2.php";

            Boot();
            // Set before building each button so its request goes to the local server.
            NewAdsButton.TestURL = newsURL;
            NewAdsButton news = BuildNewsButton();
            Assert.False(news.MainIcon.activeSelf);
            Assert.False(news.buttoncollider.enabled);
            Assert.True(RunUntilAnswered(() => news.RemindIcon.activeSelf));
            Assert.True(news.MainIcon.activeSelf);
            Assert.True(news.buttoncollider.enabled);
            // Exactly one request reached the server, carrying a decimal time and a 32-hex-digit
            // key as its query.
            lock (requests) Assert.Matches(@"^/fso_web/api/fso2\.php\?time=\d+&key=[0-9a-f]{32}$", Assert.Single(requests));

            Tap(news);
            Assert.Equal(new[] { "http://news.example/item/3" }, Application.openedURLs.ToArray());
            // The link id is the number before the comma of the reply, and it is kept after the
            // link opens.
            Assert.Equal(3, SystemData.FA2LinkID);
            Assert.False(news.RemindIcon.activeSelf);
            Assert.Empty(UnityHost.Errors);

            // The next run remembers the news read: the same news shows no reminder, newer news does.
            Restart();
            Boot();
            Assert.Equal(3, SystemData.FA2LinkID);
            NewAdsButton.TestURL = newsURL;
            news = BuildNewsButton();
            Assert.True(news.MainIcon.activeSelf);
            Application.openedURLs.Clear();
            // The tap is repeated each frame until a URL opens, since the new button only answers
            // once the server has replied.
            Assert.True(RunUntilAnswered(() => { Tap(news); return Application.openedURLs.Count > 0; }));
            Assert.False(news.RemindIcon.activeSelf);
            // Tapping the same news again leaves the stored id at 3.
            Assert.Equal(3, SystemData.FA2LinkID);
            // A reply with id 4, higher than the stored 3, counts as newer news, so a freshly
            // built button shows the reminder again.
            reply = "4,http://news.example/item/4";
            news = BuildNewsButton();
            Assert.True(RunUntilAnswered(() => news.RemindIcon.activeSelf));
            listener.Stop();
        }
        Assert.Empty(UnityHost.Errors);
    }

    // ---- what the tests see ----

    static string UIText(int id) { return TextTable.get_UITextByID(id); }

    /// <summary>The text of the message the box shows (the first of its queue).</summary>
    static string Shown()
    {
        MessageContent message = MessageBox.Instance.GetMessage(0);
        // Null when the box has no message queued.
        return message == null ? null : message.firstString;
    }

    /// <summary>Yes to the offer; the purchase fails and the box says so.</summary>
    static void AnswerYesExpectingFailure()
    {
        MessageBox.Instance.Set_OK();
        UnityHost.Frame();
        ExpectFailureShown();
    }

    /// <summary>The box shows "the purchase failed"; input is not held.</summary>
    static void ExpectFailureShown()
    {
        ExpectShownThenClose(105);
        Assert.False(BaseButton.StopAllInput);
    }

    /// <summary>The box shows this text and nothing else after it; OK closes it.</summary>
    static void ExpectShownThenClose(int textID)
    {
        // Lets the message appear before it is checked; MessageCount 1 shows nothing was queued
        // behind it.
        Run(0.3f);
        Assert.True(MessageBox.Instance.IsShowing);
        Assert.Equal(UIText(textID), Shown());
        Assert.Equal(1, MessageBox.Instance.MessageCount);
        MessageBox.Instance.Set_OK();
        UnityHost.Frame();
        Assert.False(MessageBox.Instance.IsShowing);
    }

    /// <summary>The product bought and paid (billing checked first): the box says it is done; input is not held.</summary>
    static void BuyPaid(SellingProduct product)
    {
        IABBinding.answerForTest = IABAnswer.Paid;
        try
        {
            Tap(product);
            Assert.Equal(UIText(99), Shown());
            MessageBox.Instance.Set_OK();
            UnityHost.Frame();
            Tap(product);
        }
        finally { IABBinding.answerForTest = IABAnswer.Unpaid; }
        ExpectShownThenClose(26);
        Assert.False(BaseButton.StopAllInput);
    }

    /// <summary>A tap on the EZ GUI button of a menu object (a button's methodToInvoke runs at the next frame).</summary>
    static void Tap(Component target)
    {
        // A TAP pointer event fed straight to the UIButton; the frame after it lets methodToInvoke
        // run.
        POINTER_INFO ptr = new POINTER_INFO(POINTER_INFO.INPUT_EVENT.TAP);
        target.GetComponent<UIButton>().OnInput(ref ptr);
        UnityHost.Frame();
    }

    /// <summary>Runs frames, giving the news server real time to answer, until the condition holds (at most 5 s).</summary>
    static bool RunUntilAnswered(Func<bool> condition)
    {
        // Uses wall-clock time, not frames, because the server answers from another thread; the
        // sleep gives that thread time to run.
        DateTime end = DateTime.Now.AddSeconds(5);
        while (DateTime.Now < end)
        {
            if (condition()) return true;
            UnityHost.Frame();
            System.Threading.Thread.Sleep(5);
        }
        // One last check after the deadline, so a condition that became true during the final
        // sleep still counts.
        return condition();
    }

    // ---- scenes ----

    /// <summary>The news button of the main menu: its icon, its reminder and the button that opens the news.</summary>
    static NewAdsButton BuildNewsButton()
    {
        GameObject root = new GameObject("News");
        // Kept inactive while the fields are wired, so the components' Awake only runs once the
        // fields are set; the frame after activation runs Start.
        root.SetActive(false);
        NewAdsButton news = NewButton<NewAdsButton>(root, "NewAdsButton", "OnRelease");
        news.buttoncollider = news.GetComponent<UIButton>();
        news.MainIcon = NewChild<Transform>(news.gameObject, "MainIcon").gameObject;
        news.RemindIcon = NewChild<Transform>(news.gameObject, "RemindIcon").gameObject;
        root.SetActive(true);
        UnityHost.Frame();
        return news;
    }

    /// <summary>The window of a completed achievement (with its shared marks and its Facebook button), started.</summary>
    static GUIAchievement BuildAchievementWindow()
    {
        GUIAchievement window = NewAchievementWindow(new GameObject("GUICamera"));
        UnityHost.Frame();
        return window;
    }

    /// <summary>
    /// Boots, starts a new game in slot 1 (tutorials done, the given passed stage) and enters the menus
    /// as the game does: the menu-data scene (base menu, kept), then the main menu.
    /// </summary>
    void EnterMenus(int passedStage, int slot = 1)
    {
        Boot();
        PlayerData.ReadFileSaveString(slot);
        PlayerData.passedStage = passedStage;
        // Marks both tutorials done so the menus open without a tutorial.
        PlayerData.tutorialCompleteState[0] = PlayerData.tutorialCompleteState[1] = 1;
        Scenes[LevelLoader.buildMenuDataSceneName] = () => BuildMenuData();
        Scenes[LevelLoader.mainMenuSceneName] = BuildMainMenu;
        LevelLoader.instance.Load_Menu();
        // doubleGold is only set by BuildMainMenu, so its being non-null shows the main menu scene
        // has been built.
        Assert.True(UnityHost.RunUntil(() => MenuDataCenter.instance != null && MenuDataCenter.instance.LoadDataCompelet
            && LevelLoader.instance.CurrentLevel == LevelLoader.mainMenuSceneName && doubleGold != null, 60));
        UnityHost.Frame();
    }

    /// <summary>The main menu: its facade, the double-gold and god-mode icons, the hint checker (gold pack).</summary>
    void BuildMainMenu()
    {
        GameObject root = new GameObject("MainMenu");
        root.SetActive(false);
        NewChild<MenuFacade>(root, "MenuFacade").tag = "MenuFacade";
        NewChild<MainMenuHintChecker>(root, "MainMenuHintChecker");
        doubleGold = NewButton<DoubleGoldOpen>(root, "DoubleGold", "OnRelease");
        doubleGold.DoubleGoldImgClose = NewChild<Transform>(doubleGold.gameObject, "Close").gameObject;
        doubleGold.DoubleGoldImgOpen = NewChild<Transform>(doubleGold.gameObject, "Open").gameObject;
        doubleGold.DoubleGoldLockImg = NewChild<Transform>(doubleGold.gameObject, "Lock").gameObject;
        godMode = NewButton<UnLockGodMode>(root, "UnLockGodMode", "OnRelease");
        godMode.Unlockgodmodeimgclose = NewChild<Transform>(godMode.gameObject, "Close").gameObject;
        godMode.Unlockgodmodeimgopen = NewChild<Transform>(godMode.gameObject, "Open").gameObject;
        godMode.Unlockgodmodeimglock = NewChild<Transform>(godMode.gameObject, "Lock").gameObject;
        root.SetActive(true);
    }

    /// <summary>The hero menu (skill page): its facade and the god-mode unlock button.</summary>
    void LoadHeroMenu()
    {
        // Cleared so the wait below sees this scene's button and not one left from an earlier
        // load.
        godModeButton = null;
        Scenes[LevelLoader.heroMenuSceneName] = () =>
        {
            GameObject root = new GameObject("HeroMenu");
            NewChild<MenuFacade>(root, "MenuFacade").tag = "MenuFacade";
            godModeButton = NewButton<ButtonUnLockGodMode>(root, "ButtonUnLockGodMode", "OnRelease");
        };
        LevelLoader.instance.Load_HeroMenu();
        Assert.True(UnityHost.RunUntil(() => godModeButton != null && Application.loadedLevelName == LevelLoader.heroMenuSceneName, 60));
        Run(0.5f);
    }

    /// <summary>The small map of a chapter (from the menus, or by the given call), without hero movers; the game is at that chapter.</summary>
    SmallMapMenuManager LoadSmallMap(int smallMapID, Action load = null)
    {
        SmallMapMenuManager smallMap = MenuScene.LoadSmallMap(Scenes, smallMapID, load, movers: false);
        Assert.Equal(smallMapID, LevelLoader.instance.smallMapID);
        return smallMap;
    }

    /// <summary>
    /// Opens the money store of the store menu (from the menus); its scene: the money store menu and its staff,
    /// which lists the market's products of its page (gold, or items) on its scroll list. Gives back the product on sale.
    /// </summary>
    SellingProduct LoadMoneyStore()
    {
        MoneyStoreMenuManager menu = null;
        Scenes[LevelLoader.equipMenuSceneName] = () =>
        {
            GameObject root = new GameObject("StoreMenu");
            root.SetActive(false);
            menu = NewChild<MoneyStoreMenuManager>(root, "MoneyStoreMenu");
            menu.staff = NewChild<MoneyStoreStaff>(root, "Staff");
            menu.staff.uiScrollList = NewChild<UIScrollList>(menu.staff.gameObject, "List");
            menu.staff.Arrow = new[] { NewChild<Transform>(root, "Up").gameObject, NewChild<Transform>(root, "Down").gameObject };
            // The gold and item pages share one prefab, so either page builds the same
            // SellingProduct.
            menu.staff.sellingProductPrefab = menu.staff.sellingItemProductPrefab = UnityHost.NewPrefab("SellingProduct").AddComponent<UIListItemContainer>();
            SellingProduct product = NewChild<SellingProduct>(menu.staff.sellingProductPrefab.gameObject, "Product");
            product.inputDetectButton = product.gameObject.AddComponent<UIButton>();
            product.titleText = NewChild<SpriteText>(product.gameObject, "Title");
            product.priceText = NewChild<SpriteText>(product.gameObject, "Price");
            product.realMoneyIcon = NewChild<PackedSprite>(product.gameObject, "RealMoney");
            product.gameMoneyIcon = NewChild<PackedSprite>(product.gameObject, "GameMoney");
            root.SetActive(true);
        };
        LevelLoader.instance.Load_MoneyMenu();
        Assert.True(UnityHost.RunUntil(() => menu != null && menu.IsFinishInitialize, 60));
        UnityHost.Frame();
        // The store must list exactly one product, the one given back.
        Assert.Equal(1, menu.staff.uiScrollList.Count);
        return menu.staff.uiScrollList.GetItem(0).gameObject.GetComponentInChildren<SellingProduct>();
    }
}
