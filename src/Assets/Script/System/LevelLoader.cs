/*
 * Drives scene changes between the record menu, the menus, the movies and the game scene, tracking
 * the current scene name in curLevel and exposing itself through a static instance set in Start.
 * Most menu entries go through LoadMenuScene, which can skip reloading the current scene, parks or
 * restores the persistent menu root by moving it, and calls LoadLevel; async loads run
 * LoadWithLoadingAni, which shows the Loading screen. Load_Menu first loads the data-building
 * scene, after which LoadNext_AfterBuildMenuData reads sceneAfterBuildMenuData to load the real
 * target additively. Update maps Escape to a per-scene back action, and OnApplicationPause pauses
 * play and saves settings.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 目前載入場景的控制，需要從選單離開時，假清的效果也在這裡控制
/// </summary>
public class LevelLoader : MonoBehaviour
{
    #region 場景名稱
    /// <summary>紀錄選單場景</summary>
    public const string recordSceneName = "01_LoadPlayerData";
    /// <summary>開場動畫場景名稱</summary>
    public const string openMovieSceneName = "00_OpeningMovie";
    /// <summary>結局動畫場景名稱</summary>
    public const string endMovieSceneName = "04_EndingMovie";
    /// <summary>最後一關結局動畫場景名稱</summary>
	public const string lastEndMovieSceneName = "05_LastChapterEndingMovie";
    /// <summary>建置選單繪數據場景名稱</summary>
    public const string buildMenuDataSceneName = "01.5_BuildMenuData";
    /// <summary>主選單場景名稱</summary>
    public const string mainMenuSceneName = "01.6_MainMenu";
    /// <summary>裝備選單場景名稱</summary>
    public const string equipMenuSceneName = "02_Menu_equip";
    /// <summary>角色選單場景名稱</summary>
    public const string heroMenuSceneName = "02_Menu_hero";
    /// <summary>成就選單場景名稱</summary>
    public const string achievementMenuSceneName = "02_Menu_Achievement";
    /// <summary>小地圖選單場景名稱</summary>
    public const string smallMapSceneName = "02_Menu_smallmap";
    /// <summary>大地圖選單場景名稱</summary>
    public const string bigMapSceneName = "02_Menu_bigmap";
    /// <summary>系統選項場景名稱</summary>
    public const string systemOptionSceneName = "02_Menu_system";
    /// <summary>遊戲主場景名稱</summary>
    public const string gameBuildSceneName = "03_Game";
    /// <summary>第一關場景名稱</summary>
    public const string firstChapterSceneName = "First0000";
    /// <summary>練習關卡場景名稱</summary>
    public const string tutorialChapterSceneName = "Level0000";
    #endregion
    
    /// <summary>隱藏選單隱藏物件的位置高度</summary>
    public const int HIDE_BASEMENU_HEIGHT = 10000;
    /// <summary>讀取畫面</summary>
    public Loading loading;

    /// <summary>目前關卡名稱</summary>
    [HideInInspector]
    public string stageName;
    /// <summary>目前小地圖編號</summary>
    [HideInInspector]
    public int smallMapID;
    
    /// <summary>指定進入系統選單時要顯示的子選項</summary>
    [HideInInspector]
    private int _defaultSubMenuID;
    
    /// <summary>需要進入大地圖（關閉「關卡獎勵」時要檢查）</summary>
    [HideInInspector]
    public bool needEnterBigmap;	
    /// <summary>需要解除大地圖鎖</summary>
    [HideInInspector]
    public bool needUnlockNewBigMap;
    /// <summary>需要結局動畫</summary>
    [HideInInspector]
    public bool needEndingMovie;
    /// <summary>需要最終結局動畫</summary>
    [HideInInspector]
    public bool needLastEndingMovie;
    /// <summary>需要更新商店資訊</summary>
	[HideInInspector]
    public bool needUpdateStroe;
    
    /// <summary>開頭動畫是否執行中</summary>
    [HideInInspector]
    public bool isRuningChapterOpenMovie;
    /// <summary>結局動畫是否執行中</summary>
    [HideInInspector]
    public bool isRuningChapterEndMovie;

    /// <summary>是否隱藏選單畫面物件</summary>
    private GameObject baseMenuObject;
    /// <summary>關卡名稱</summary>
    public string curLevel;
    /// <summary>紀錄事件</summary>
    private string myEvent;
    
    /// <summary>build玩家儲存資料後要切到的關卡名稱</summary>
    private string sceneAfterBuildMenuData;
	
	/// <summary>
	/// Set by ExistGame from the Yes answer of a quit message; from then on Update calls Quit each
	/// frame and skips all input handling.
	/// </summary>
	[HideInInspector]
	private bool booExistGame = false;
	
    /// <summary>程式單身</summary>
    public static LevelLoader _instance;
    /// <summary>
    /// Null until Start runs and again after OnDestroy, so callers such as LoadingBarValueCheater
    /// check it before use.
    /// </summary>
    public static LevelLoader instance { get { return _instance; } }
    /// <summary>是否已關閉GUI</summary>
    [HideInInspector]
    public bool isCloseGUIFlag;

    

    /// <summary>開啟子選單選項時要指定的選項ID</summary>
    public int defaultSubMenuID
    {
        set { _defaultSubMenuID = value; }
        get { return _defaultSubMenuID; }
    }

    /// <summary>
    /// 取得目前segment
    /// </summary>
    public string CurrentLevel{
        get {return curLevel; }
    }
    
    /// <summary>目前讀取的量比率</summary>
    public float LoadingValue
    {
        // Forwards to the Loading screen, whose setter clamps to 0..1, so assigning 1.5 stores 1
        // and assigning -0.2 stores 0.
        set { loading.Value = value; }
        get { return loading.Value; }
    }
    
    
    
    /// <summary>
    /// 監聽離開
    /// </summary>
    void OnApplicationPause(bool didPause)
    {
        // Acts only when the app is being paused, not on resume; in the listed gameplay scene
        // names the pause GUI is opened once, and the ButtonPause.isPaused guard keeps a second
        // pause from opening it again.
        if (didPause)
        {
			
            if (curLevel == gameBuildSceneName || curLevel == firstChapterSceneName || curLevel == tutorialChapterSceneName)
            {
                if (!ButtonPause.isPaused)
                {
                    ButtonPause.isPaused = true;
                    GUICamera.ShowGUI(3);
                }
				
            }
			
			
			//離開前記得儲存系統設定
			if(MenuDataCenter.instance != null)
			{
				// Saving on pause means settings are written even if the app is never resumed.
				MenuDataCenter.instance.SaveAllDataToXML();
			}
			//UNITY4.5以前ANDROID的功能
			Resources.UnloadUnusedAssets();
			// Releases unreferenced assets and forces a garbage collection so the paused app holds
			// less memory.
			System.GC.Collect();
			
        }
    }
    
    /// <summary>
    /// 離開程式時把實例記錄清掉
    /// </summary>
    void OnDestroy()
    {
        // Clearing the static reference makes instance return null, so other code sees the loader
        // is gone instead of reaching a destroyed component.
        _instance = null;
        curLevel = null;
        sceneAfterBuildMenuData = null;
    }

    

    /// <summary>
    /// 初始值
    /// </summary>
    void Start()
    {
        // Assigned in Start rather than Awake, so objects loaded together with this one get null
        // from instance during their own Awake.
        _instance = this;
        // Default target for LoadNext_AfterBuildMenuData; it is reset to the main menu again after
        // each use.
        sceneAfterBuildMenuData = mainMenuSceneName;
    }
    void Update()
    {
		//Android返回鍵，避免Home鍵造成遊戲退出，所以沒有寫KeyCode.Home
		if(booExistGame)
		{
			// Quitting happens here on the next frame after ExistGame, not inside the message box
			// callback itself.
			Application.Quit();
			return;
		}

        // Escape is handled in a fixed priority: an open message box first, then any popup
        // EscToCloseGUI can close, then the per-scene back action in the switch.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // An open message box consumes the key: a YesNo box answers No, an OK box answers OK,
            // any other type stays open, and the scene action is skipped in every case.
            if (MessageBox.Instance.IsShowing)
            {
                if (MessageBox.Instance.currentWindowType == MessageWindowType.YesNo)
                {
                    MessageBox.Instance.Set_No();
                }
                else if (MessageBox.Instance.currentWindowType == MessageWindowType.OK)
                {
                    MessageBox.Instance.Set_OK();
                }
                return;
            }
            
            isCloseGUIFlag = EscToCloseGUI();
            if (isCloseGUIFlag) { return; }
            
            // curLevel, not the loaded scene, decides the action; names not listed, such as the
            // data-building scene, ignore Escape.
            switch (curLevel)
            {
                case gameBuildSceneName: //遊戲中
                    // In the game scene the tutorial is recognised through stageName, set by
                    // Load_Game, because curLevel holds the same game scene name for every stage.
                    if (stageName == tutorialChapterSceneName)
                    {
                        //目前會造成異常，所以按了回主選單的按鈕就直接進入第一關
                        Load_FirstChapter();
                    }
                    else 
                    {
                        if (isRuningChapterEndMovie)
                        {
//結束動畫時讀選單，新手教學不該結束動畫
//因為目前流程是讀完遊戲流程，假清，開始動畫，然後進主選單
//所以執行開始動畫時，要是讀至新手教學，會造成回到主選單會缺少一個動畫過程
                            Load_Menu();
                        }
                        // While the chapter opening movie runs, Escape does nothing here;
                        // otherwise it closes an open return-main panel, and only when none is
                        // open does it show the in-game GUI.
                        if (!isRuningChapterOpenMovie)
                        {
                            //大補帖畫面和存檔放到遊戲中
                            if ((GUIReturnMain.instance != null) && (GUIReturnMain.instance.IsOpenGuiReturnMain))
                            {
                                GUIReturnMain.instance.CloseGUIReturnMain();
                            }
                            else if (!isCloseGUIFlag)
                            {
                                GUICamera.ShowGUI(13);
                            }
                        }
                    }
                    break;

                case equipMenuSceneName: //裝備選單
                    // With UseMuneris and the equipment tutorial step (index 0) still 0, leaving
                    // needs a Yes on a message first; Load_MainMenu then advances a tutorial step.
                    if (VersionControl.UseMuneris &&
                        PlayerData.tutorialCompleteState[0] == 0)
                    {
                        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(262),
                                                        MessageWindowType.YesNo, Load_MainMenu);
                    }
                    else
                    {
                        Load_MainMenu();
                    }
                    break;

                case heroMenuSceneName: //英雄選單
                    // Same rule as the equipment menu, but for the hero tutorial step at index 1.
                    if (VersionControl.UseMuneris &&
                        PlayerData.tutorialCompleteState[1] == 0)
                    {
                        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(262),
                                                        MessageWindowType.YesNo, Load_MainMenu);
                    }
                    else
                    {
                        Load_MainMenu();
                    }
                    break;

                // These three menus go straight back to the main menu, which Load_MainMenu skips
                // if it is already current.
                case achievementMenuSceneName: //成就選單
                case bigMapSceneName:
                case systemOptionSceneName:
                    Load_MainMenu();
                    break;

                // Back from a small map goes up to the big map, not to the main menu.
                case smallMapSceneName: //小地圖
                    Load_BigmapMenu();
                    break;

                case mainMenuSceneName: //主選單
                    // VersionType 2 offers to quit from the main menu; any other version type
                    // steps back to the record menu instead.
                    if(VersionControl.VersionType == 2)
					{
						MessageBox.Instance.AddMessage(TextTable.get_UITextByID(42), 
                           MessageWindowType.YesNo, ExistGame);
					}
					else
					{
						Load_RecordMenu();
					}
                    break;

                case recordSceneName: //紀錄選單
					// The record menu is the end of the back path, so Escape here always asks to
					// quit, with Yes calling ExistGame.
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(42), 
                        MessageWindowType.YesNo, ExistGame);
                    break;

                case openMovieSceneName: //開頭動畫
                    // Escape during the opening movie skips it straight into the tutorial stage.
                    Load_TutorialGame();
                    break;
                case endMovieSceneName:  //結局動畫
				case lastEndMovieSceneName: //大結局動畫
                    // Skipping either ending movie goes through Load_Menu, whose movie flag was
                    // already cleared when that movie started, so this call reaches the menu.
                    Load_Menu(); 
                    break;
            }
        }
    }

	/// <summary>
	/// Used as the Yes callback of the quit message; it only sets a flag so Update performs the
	/// quit.
	/// </summary>
	public void ExistGame()
	{
		booExistGame = true;
	}

	
    /// <summary>
    /// 讀取記錄畫面
    /// </summary>
    public void Load_RecordMenu()
    {	
        // Player data is saved before leaving for the record menu, then unused assets are freed to
        // ease the load.
        PlayerData.SavePlayerData();

        //UNITY4.5以前ANDROID的功能
        //暫時把動態載入的圖檔從記憶體拿掉，減少讀取時的負擔
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
		// Menu root restored to the origin, async load, skipped if the record menu is already
		// current, and the loading screen left visible after the load.
		LoadMenuScene(recordSceneName, false, true, true, false);
    }

    /// <summary>
    /// 動態讀取選單必需的資料
    /// </summary>
    /// <returns>是否需要跳場景</returns>
    private bool Load_BuildMenuDataScene()
    {
        // Returns false without loading when the data-building scene is already current, so a
        // repeated Load_Menu does not start a second load.
        if (curLevel == buildMenuDataSceneName)
        {
            return false;
        }

        //UNITY4.5以前ANDROID的功能
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        curLevel = buildMenuDataSceneName;
        // Async with auto-hide off: the loading screen stays up until LoadNext_AfterBuildMenuData
        // fills the bar and hides it, or Load_Game starts its own load.
        LoadLevel(curLevel, true, false);
        return true;
    }

    /// <summary>
    /// 動態讀取記錄選單必需的資料後，讀取使用者要讀的場景
    /// </summary>
    public void LoadNext_AfterBuildMenuData()
    {
        // Must run after the data-building scene has loaded; it takes the pending target from
        // sceneAfterBuildMenuData, which is reset to the main menu at the end so the next pass
        // defaults there.
        curLevel = sceneAfterBuildMenuData;
        
        // The menu root is captured once, as the parent of MenuDataCenter, and reused by the hide
        // and destroy helpers; if MenuDataCenter is missing it stays null and those helpers do
        // nothing.
        if (baseMenuObject == null && MenuDataCenter.instance != null)
        {
            baseMenuObject = MenuDataCenter.instance.transform.parent.gameObject;
        }
        
        if (sceneAfterBuildMenuData == gameBuildSceneName)
        {	
            Load_Game(stageName);
        }
        else
        {
            MenuSoundManager.instance.LoadSound();
            if (SystemData.isBGMEnable) { MenuSoundManager.instance.PlayBackgroundMusic(); }

            HideBaseMenuSetting(true);
            // Additive loading keeps the data-building scene's objects, including the menu root
            // just moved out of view, alive under the new menu scene; the bar is set full and the
            // delayed hide started right after the request.
            Application.LoadLevelAdditive(curLevel);
            LoadingValue = 1;
            loading.Hide(true);
        }
        sceneAfterBuildMenuData = mainMenuSceneName;

    }

    /// <summary>
    /// 讀取開場動畫
    /// </summary>
    public void Load_OpenMovie()
    {
        // Records the op step and saves before loading, so saved progress already reflects the
        // movie; the loading screen hides itself when the load finishes.
        MenuSoundManager.instance.ReleaseSound();
        PlayerData.gameProcessStep = PlayerData.GameProcessStep.op;
        PlayerData.SavePlayerData();
        curLevel = openMovieSceneName;
        LoadLevel(openMovieSceneName, true, true);
    }
    /// <summary>
    /// 讀取結局動畫
    /// </summary>
    public void Load_EndingMovie()
    {
        // Same as the opening movie load but leaves gameProcessStep unchanged; Load_Menu calls
        // this when needEndingMovie is set.
        MenuSoundManager.instance.ReleaseSound();
        PlayerData.SavePlayerData();
        curLevel = endMovieSceneName;
        LoadLevel(endMovieSceneName, true, true);
    }
    /// <summary>
    /// 讀取大結局動畫
    /// </summary>
	public void Load_LastChapterEndingMovie()
    {
        MenuSoundManager.instance.ReleaseSound();
        PlayerData.SavePlayerData();
        curLevel = lastEndMovieSceneName;
        LoadLevel(lastEndMovieSceneName, true, true);
    }

    /// <summary>
    /// 讀取第一關
    /// </summary>
    public void Load_FirstChapter()
    {
        // Sets the first-chapter step, runs the login initialisers only for their matching version
        // flags, saves, and builds the starting team before loading the game scene with the first
        // chapter as stageName.
        PlayerData.gameProcessStep = PlayerData.GameProcessStep.firstChapter;
        if (VersionControl.Ver_EveryPacks)
        {
            PlayerData.InitEveryDayLoginNum();
        }
        if (VersionControl.UseMuneris)
        {
            PlayerData.InitFirstLoginTime();
        }
        
        PlayerData.SavePlayerData();
        PlayerData.SetInitialTeamData(true);
        Load_Game(firstChapterSceneName);
    }


    /// <summary>
    /// 讀取遊戲內部練習流程
    /// </summary>
    public void Load_TutorialGame()
    {	
        // The tutorial runs in the shared game scene, picked out only by the stage name passed to
        // Load_Game.
        PlayerData.gameProcessStep = PlayerData.GameProcessStep.tutorialChapter;
        PlayerData.SavePlayerData();
        Load_Game(tutorialChapterSceneName);
    }




    /// <summary>
    /// 讀取主選單
    /// </summary>
    public void Load_Menu()
    {
        // Ending movies take priority over the menu: each flag sends control to its movie and is
        // cleared. If both are set, the normal ending plays first and the last ending waits for
        // the next Load_Menu call.
        PlayerData.gameProcessStep = PlayerData.GameProcessStep.others;
        PlayerData.SavePlayerData();

        //假設需要讀取結局動畫，則讀完後ObjMan預設還設定切至主選單
        //因為之後的ObjMan.LoadNextStage會主動檢查結局動畫是否要讀取
        if (needEndingMovie)
        {
            Load_EndingMovie();
            needEndingMovie = false;
            return;
        }
        if (needLastEndingMovie)
        {
            Load_LastChapterEndingMovie();
            needLastEndingMovie = false;
            return;
        }

        // When the data-building scene is already current, no load starts and the bar value below
        // is not set either.
        if (!Load_BuildMenuDataScene())
        {
            return;
        }

        sceneAfterBuildMenuData = mainMenuSceneName;
        // StartCoroutine ran LoadWithLoadingAni up to its first yield, which set a random start of
        // 0.01 to 0.05; this 0.5 overrides it, so the bar shows half full while the data scene
        // loads.
        LoadingValue = 0.5f;
    }
    
    /// <summary>
    /// 讀取主選單
    /// </summary>
    public void Load_MainMenu()
    {
        // With UseMuneris each call advances at most one tutorial step: the hero step (index 1) is
        // marked first, and the equipment step (index 0) only on a later call once index 1 is
        // done.
        if (VersionControl.UseMuneris)
        {
            if (PlayerData.tutorialCompleteState[1] == 0)
            {
                //如果還在英雄教學流程就進入下一段流程
                PlayerData.tutorialCompleteState[1] = 1;
            }
            else if (PlayerData.tutorialCompleteState[0] == 0)
            {
                //如果還在裝備教學流程就進入下一段流程
                PlayerData.tutorialCompleteState[0] = 1;
            }
        }
        
        //要記錄菜單讀取玩家裝備、商店道具資料後，就不會重新整理，
        //所以等到離開選單時，統一存檔
        if (MenuDataCenter.instance.needSaveData)
        {
            // Menu data is saved once on leaving for the main menu rather than after each change,
            // and the flag is cleared so the next exit saves only if new changes set it again.
            MenuDataCenter.instance.SaveAllDataToXML();
            MenuDataCenter.instance.needSaveData = false;
        }

        // Hides the menu root, loads asynchronously only if the main menu is not already current,
        // and hides the loading screen when done.
        LoadMenuScene(mainMenuSceneName, true, true, true, true);
    }

    /// <summary>
    /// 讀取設備選單
    /// </summary>
    public void Load_EquipMenu()
    {
		// Equipment and hero menus keep the menu root at the origin and leave the loading screen
		// up after the load.
		LoadMenuScene(equipMenuSceneName, false, true, true, false);
    }

    /// <summary>
    /// 直接讀取金錢子選單
    /// </summary>
    public void Load_MoneyMenu()
    {
        // The sub-menu ID is not cleared here, so it stays 2 for later menu opens until other code
        // changes it.
        defaultSubMenuID = 2;
        LoadMenuScene(equipMenuSceneName, false, true, true, false);
    }
    

    /// <summary>
    /// 讀取英雄選單
    /// </summary>
    public void Load_HeroMenu()
    {
		LoadMenuScene(heroMenuSceneName, false, true, true, false);
    }

    /// <summary>
    /// 讀取成就選單
    /// </summary>
    public void Load_AchievementMenu()
    {
        // Unlike the equipment and hero menus, the achievement menu hides the loading screen
        // itself once loaded.
        LoadMenuScene(achievementMenuSceneName, false, true, true, true);
    }

    /// <summary>
    /// 讀取小地圖選單
    /// </summary>
    /// <param name="_smallMapID"></param>
    public void Load_SmallmapMenu(int _smallMapID)
    {
        // The ID is stored before loading so it is already set when the small-map scene starts;
        // because of the same-scene check, asking for a different ID while a small map is current
        // changes smallMapID but does not reload.
        smallMapID = _smallMapID;
		LoadMenuScene(smallMapSceneName, true, true, true, false);
    }

    /// <summary>
    /// 讀取小地圖選單，(給商店道具背包扭蛋用)
    /// </summary>
    /// <param name="_smallMapID"></param>
    public void Load_SmallmapMenuForItemMall(int _smallMapID)
    {
        smallMapID = _smallMapID;
        Debug.Log("check smallMapID : " + smallMapID + " smallMapSceneName : " + smallMapSceneName);
        // Skips the same-scene check, so it reloads even when the small map is already open, and
        // leaves the loading screen up afterwards.
        LoadMenuScene(smallMapSceneName, true, true, false, false);
    }

    /// <summary>
    /// 讀取地圖選單
    /// </summary>
    public void Load_MapMenu()
    {
        // needEnterBigmap selects the big map, otherwise the small map last recorded in
        // BigMapMenuManager.curSmallMapID; the flag is not cleared here.
        if (needEnterBigmap)
        {
            Load_BigmapMenu();
        }
        else 
        {
            Load_SmallmapMenu(BigMapMenuManager.curSmallMapID);
        }
    }

    /// <summary>
    /// 讀取大地圖選單
    /// </summary>
    public void Load_BigmapMenu()
    {
        LoadMenuScene(bigMapSceneName, true, true, true, false);
    }

    /// <summary>
    /// 讀取系統設定
    /// </summary>
    public void Load_SystemOptionMenu()
    {
        // No same-scene check, so opening the system menu while it is current reloads it; the menu
        // root is kept at the origin.
        LoadMenuScene(systemOptionSceneName, false, true, false, false);
    }

    /// <summary>
    /// 讀取遊戲內部流程
    /// </summary>
    public void Load_Game(string _stageName)
    {
        // curLevel and both movie flags are reset, menu sounds released, and the menu root saved
        // and destroyed before the load, so the game scene starts without the menu objects.
        curLevel = gameBuildSceneName;
        isRuningChapterOpenMovie = false;
        isRuningChapterEndMovie = false;

        MenuSoundManager.instance.ReleaseSound();
        
        DestoryBaseMenuSetting();

        //UNITY4.5以前ANDROID的功能
        //暫時把動態載入的圖檔從記憶體拿掉，減少讀取時的負擔
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        LoadLevel(curLevel, true, false);
        // Assigned after LoadLevel; the async load activates the new scene in a later frame, so
        // its objects see this stageName.
        stageName = _stageName;
    }

    /// <summary>
    /// 把讀取條淡入
    /// </summary>
    IEnumerator LoadWithLoadingAni(string sceneName, bool autoHideLoading)
    {
        //開始讀取動畫
        loading.Hide(false);
        // A small random start value makes the bar visibly non-empty at once; it is set before the
        // first yield, so it is in place when StartCoroutine returns.
        LoadingValue = UnityEngine.Random.Range(0.01f , 0.05f);
        
        //如果是用obb，則開始讀
        if (DownloadObb.ab != null)
        {
            DownloadObb.ab.Load(sceneName);
        }
        
        AsyncOperation async = Application.LoadLevelAsync(sceneName);
        // Yielding the AsyncOperation resumes only after the scene has loaded; intermediate
        // progress is not fed to the bar.
        yield return async;
        
        // With autoHideLoading false the screen stays visible and the bar keeps its start value
        // until other code changes it.
        if (autoHideLoading) 
        {
            //讀取完成，關閉loading bar
            loading.Hide(true);
            LoadingValue = 1.0f;
        }
    }
    
    /// <summary>
    /// 讀取標準的關卡
    /// </summary>
    /// <param name="levelName">關卡名稱</param>
    /// <param name="booAsyncLoad">是否要使用非同步讀取動畫</param>
    /// <param name="autoHideLoading">完成後要自動隱藏讀取畫面</param>
    public void LoadLevel(string levelName, bool booAsyncLoad, bool autoHideLoading)
    {
        // Async loads go through the coroutine and show the loading screen; synchronous loads show
        // nothing and ignore autoHideLoading.
        if (booAsyncLoad)
        {
            StartCoroutine(LoadWithLoadingAni(levelName, autoHideLoading));
        }
        else
        {
            //如果是用obb，則開始讀
            if (DownloadObb.ab != null)
            {
                DownloadObb.ab.Load(levelName);
            }

            Application.LoadLevel(levelName);
        }
        
    }

    
    /// <summary>
    /// 讀取選單類型的遊戲關卡，因為會動態讀取選單資料，所以會有重複讀取的問題
    /// </summary>
    /// <param name="sceneName">場景名稱</param>
    /// <param name="hideBaseMenu">是否要隱藏選單產生的物件</param>
    /// <param name="booAsyncLoad">是否要執行讀取動畫</param>
    /// <param name="booCheckName">是否要檢查讀取的場景和現在場景是否相同</param>
    /// <param name="autoHideLoaing">讀取完成後是否要自動隱藏讀取圖示</param>
    private void LoadMenuScene(string sceneName, bool hideBaseMenu, bool booAsyncLoad, bool booCheckName, bool autoHideLoaing)
    {
        // With booCheckName, asking for the current scene does nothing at all, not even the menu
        // root move; otherwise curLevel changes before the load starts, so Escape during loading
        // already acts for the new scene.
        if (booCheckName && curLevel == sceneName) { return; }
        
        curLevel = sceneName;
        HideBaseMenuSetting(hideBaseMenu);
        LoadLevel(curLevel, booAsyncLoad, autoHideLoaing);
    }
    
    
    /// <summary>
    /// 刪除MenuDataCenter以及在它下面的Child物件
    /// </summary>
    public void DestoryBaseMenuSetting()
    {
        // Menu data is saved before the root is destroyed; with no captured root it neither saves
        // nor destroys, and afterwards the root stays null until LoadNext_AfterBuildMenuData
        // captures a new one.
        if (baseMenuObject != null)
        {
            if (MenuDataCenter.instance != null)
            {
                MenuDataCenter.instance.SaveAllDataToXML();
            }

            Destroy(baseMenuObject);
            baseMenuObject = null;
        }

    }

    /// <summary>
    /// 設定是否要隱藏MenuDataCenter下的物件(遊戲中要隱藏，菜單中也要隱藏)
    /// </summary>
    /// <param name="hideSate"></param>
    private void HideBaseMenuSetting(bool hideSate)
    {
        if (baseMenuObject != null)
        {
            if (hideSate)
            {
                // Hiding moves the root 10000 units up instead of deactivating it, so its objects
                // keep existing and running; showing puts it back at the origin.
                baseMenuObject.transform.position = Vector3.up * HIDE_BASEMENU_HEIGHT;
            }
            else
            {
                baseMenuObject.transform.position = Vector3.zero;
            }
        }
    }
    
    /// <summary>
    /// 按下Esc後，關閉GUI模組
    /// </summary>
    /// <returns>如果有模組處理返回，就返回TRUE，結束Esc在LevelLoader的判斷</returns>
    public bool EscToCloseGUI()
    {
        // Checks only the current scene's popups, in a fixed order, and handles the first active
        // one, so with two popups open one Escape closes one of them; returns true exactly when a
        // popup was handled.
        if (curLevel == mainMenuSceneName)
        {
            if ((GUIMainMenuBuyGold.instance != null) && GUIMainMenuBuyGold.instance.gameObject.activeInHierarchy)
            {
                //主選單開啟購買鑽石的GUI
                GUIMainMenuControl.DisableGUI(0);
                return true;
            }
            else if ((GUIMainMenuDoubleGold.instance != null) && GUIMainMenuDoubleGold.instance.gameObject.activeInHierarchy)
            {
                //主選單開啟雙倍鑽石的GUI
                GUIMainMenuControl.DisableGUI(2);
                return true;
            }
            else if ((GUIMainMenuUnLockGod.instance != null) && GUIMainMenuUnLockGod.instance.gameObject.activeInHierarchy)
            {
                //主選單開啟解鎖的GUI
                GUIMainMenuControl.DisableGUI(1);
                return true;
            }
            return false;
        }
        else if (curLevel == heroMenuSceneName)
        {
            if ((GUIHeroUnLockGod.instance != null) && GUIHeroUnLockGod.instance.gameObject.activeInHierarchy)
            {
                //主選單開啟GUI
                GUICameraMainMenu.getGuiCamera().depth = 0f;
                GUIHeroUnLockGod.instance.gameObject.SetActive(false);
                return true;
            }
            return false;
        }
        else if (curLevel == gameBuildSceneName)
        {
            if ((GUIExtraPauseCPBuyGold.instance != null) && GUIExtraPauseCPBuyGold.instance.gameObject.activeInHierarchy)
            {
                //遊戲內部開啟GUI
                GUICamera.DisableGUI(10);
                return true;
            }
            else if ((GUIExtraPauseCPDoubleGold.instance != null) && GUIExtraPauseCPDoubleGold.instance.gameObject.activeInHierarchy)
            {
                //遊戲內部開啟GUI
                GUICamera.DisableGUI(11);
                return true;
            }
            else if ((GUIExtraPauseCPUnLockGod.instance != null) && GUIExtraPauseCPUnLockGod.instance.gameObject.activeInHierarchy)
            {
                //遊戲內部開啟GUI
                GUICamera.DisableGUI(12);
                return true;
            }
            else if ((GUIColdTimeHalf.instance != null) && GUIColdTimeHalf.instance.gameObject.activeInHierarchy)
            {
                //冷卻時間減半視窗
                GUICamera.DisableGUI(8);
                return true;
            }
            else if ((GUIHeroRevive.instance != null) && GUIHeroRevive.instance.gameObject.activeInHierarchy)
            {
                //復活殭屍GUI
                GUIHeroRevive.instance.EscToCloseUIAndKillChar();
                return true;
            }
            else if ((GUIReturnMain.instance != null) && GUIReturnMain.instance.gameObject.activeInHierarchy)
            {
                //大補帖畫面
                GUIReturnMain.instance.CloseGUIReturnMain();
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

}
