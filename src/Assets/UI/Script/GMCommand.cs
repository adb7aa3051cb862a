/*
 * An in-game debug panel drawn with Unity's immediate-mode GUI lets a tester edit player data,
 * items, skills, achievements and a few static switches. Update flips the whole panel on and off
 * with the G key, and OnGUI then draws either a lone show button or a top row of tab buttons.
 * switchMenu leaves at most one entry of GMMenuEnableState true, and OnGUI opens the matching
 * window: tabs 0 to 2 through mainWindowFunc, chosen by window ID, and tabs 3 and 4 through the
 * MainWindowFunc of two assigned components. Start must run before any drawing, since it builds
 * the layout options, state array, labels, background and MenuDataCenter reference.
 */
using UnityEngine;

public class GMCommand : MonoBehaviour {

	/// <summary>
	/// Supplies the window function for tab 3; its MainWindowFunc is handed straight to
	/// GUILayout.Window.
	/// </summary>
	public StageSelectGMInfo stageGMCommand;
	public GMEquipCollectionInfo equipCollectionInfo;

	/// <summary>
	/// Static so other code can read it; toggling it in window 0 also sets FPSDisplay.displayFPS to
	/// the same value.
	/// </summary>
	public static bool GMCommandEnabled = false;
	/// <summary>
	/// When false, OnGUI draws nothing at all; the G key in Update flips it.
	/// </summary>
	public bool GMMenuEnabled = true;
	public static bool debugFunctionEnabled = false;
	
	/// <summary>
	/// One flag per tab, where the index equals the switchMenu argument and the GUILayout window
	/// ID.
	/// </summary>
	bool[] GMMenuEnableState;
	/// <summary>
	/// Overwritten in Start from the screen size (15% of height, 10% of width), so any inspector
	/// value is lost; on 1920x1080 this gives 162 by 192.
	/// </summary>
	public float btnHeight;
	public float btnWidth;
	/// <summary>
	/// Index of the tab last opened; starts at 0 with its flag false, so the first click on tab 0
	/// still opens it.
	/// </summary>
	private int nowMenuIndex;
	Rect mainWindow;
	private GUILayoutOption[] buttonStyleVeryLong;
    private GUILayoutOption[] buttonStyleHalfLong;
    private GUILayoutOption[] buttonStyleLong;
    private GUILayoutOption[] buttonStyleShort;
    private string gmCmdStr;
    private string debugStr;
    private string chaRestricStr;

	private string GMCommandMsg;
    private string moneyNumStr;
    private string itemIDStr;
	/// <summary>
	/// Field initializers read PlayerData once when the component is created; changeStatusString
	/// does not refresh these two fields.
	/// </summary>
	private string passedmapIDStr = PlayerData.passedStage.ToString();
	private string hiddenpassedmapIDStr = PlayerData.passedHiddenStage.ToString();

	
	public static bool charaRestrictEnabled=true;
	
	/// <summary>
	/// Starts true, so at first only the ShowGMCommand button is drawn.
	/// </summary>
	bool booHideGMCommand = true;
	
	/// <summary>
	/// Child object named BG, made active only while a tab window is showing.
	/// </summary>
	GameObject bg;
	
	MenuDataCenter mdc;

    void OnDestroy() {
        mdc = null;
    }


    void Start()
    {
        btnHeight = Screen.height * 0.15f;
        btnWidth = Screen.width * 0.1f;
		
		// Five entries, one for each tab button in OnGUI.
		GMMenuEnableState = new bool[5];
		
		// Fills the status labels and money field before the first OnGUI pass uses them.
		changeStatusString();
		
        bg = transform.FindChild("BG").gameObject;
        bg.SetActive(false);

        buttonStyleVeryLong = new GUILayoutOption[]
        {
            GUILayout.Width(Screen.width * 0.7f),
            GUILayout.Height(Screen.height * 0.1f),

        };

        buttonStyleHalfLong = new GUILayoutOption[]
        {
            GUILayout.Width(Screen.width * 0.35f),
            GUILayout.Height(Screen.height * 0.1f),
        };

        buttonStyleLong = new GUILayoutOption[]
        {
            GUILayout.Width(Screen.width * 0.2f),
            GUILayout.Height(Screen.height * 0.1f)  
        };

        buttonStyleShort = new GUILayoutOption[]
        {
            GUILayout.Width(Screen.width * 0.1f),
            GUILayout.Height(Screen.height * 0.1f)  
        };

        // The data center is found by tag, not by reference, so it must exist with that tag when
        // Start runs.
        GameObject dataCenter = GameObject.FindGameObjectWithTag("MenuDataCenter");

        if (dataCenter == null)
        {
            Debug.LogWarning("Can't find MenuDataCenter in GMCommand");
            // Disabling the component stops Update and OnGUI, so no menu runs without mdc.
            enabled = false;
            return;
        }
        else
        {
            mdc = dataCenter.GetComponent<MenuDataCenter>();
        }

        // The window starts at 15% of screen height, just under the tab row of height btnHeight;
        // on 1920x1080 it is 1536 by 864 at (19.2, 162).
        mainWindow = new Rect(Screen.width * 0.01f, Screen.height * 0.15f, Screen.width * 0.8f, Screen.height * 0.8f);
    }



	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.G))
			GMMenuEnabled = !GMMenuEnabled;
	}
	
	void OnGUI(){
		if(GMMenuEnabled == false)
			return;
		if(booHideGMCommand){
			 GUILayout.BeginHorizontal();
            GUILayout.Space(Screen.width * 0.4f);
            // While hidden, the early return skips the tab row and every window.
            if (GUILayout.Button("ShowGMCommand")){
                booHideGMCommand = false;
			}

            GUILayout.EndHorizontal();	
			return ;
		}
		
		// The tab row lives in a strip across the top, one button height tall.
		GUILayout.BeginArea(new Rect(Screen.width * 0.01f, 0.0f, Screen.width * 0.9f, btnHeight));
        {
            GUILayout.BeginHorizontal();
            {
                // Clicking the tab that is already open closes it again, through switchMenu.
                if (GUILayout.Button("GM Menu",GUILayout.Width(btnWidth) , GUILayout.Height(btnHeight)))
                    switchMenu(0);

                 if (GUILayout.Button("GM Menu 2",GUILayout.Width(btnWidth) , GUILayout.Height(btnHeight)))
                    switchMenu(1);

                 if (GUILayout.Button("GM Menu 3",GUILayout.Width(btnWidth) , GUILayout.Height(btnHeight)))
                    switchMenu(2);

                if (GUILayout.Button("Stage",GUILayout.Width(btnWidth) , GUILayout.Height(btnHeight)))
                    switchMenu(3);

                if (GUILayout.Button("Achievement",GUILayout.Width(btnWidth) , GUILayout.Height(btnHeight)))
                    switchMenu(4);

                if (GUILayout.Button("HideGM",GUILayout.Width(btnWidth) , GUILayout.Height(btnHeight)))
                {
					booHideGMCommand = true;
					// Clearing every tab flag means that showing the panel again opens no window
					// until a tab is picked.
					CloseAllGMMenuEnableState();
                }
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.EndArea();

		// Only the first true flag is drawn, and the window ID passed equals the tab index, which
		// is how mainWindowFunc picks its section.
		if(GMMenuEnableState[0] == true){
			bg.SetActive(true);
			GUILayout.Window(0,mainWindow,mainWindowFunc,"GM Menu (Not Yet Finished)");
		}else if(GMMenuEnableState[1] == true){
			bg.SetActive(true);
			GUILayout.Window(1,mainWindow,mainWindowFunc,"GM Menu 2 (Not Yet Finished)");
		}else if(GMMenuEnableState[2] == true){
			bg.SetActive(true);
			GUILayout.Window(2,mainWindow,mainWindowFunc,"GM Menu 3 (Not Yet Finished)");
		}else if(GMMenuEnableState[3] == true){
			bg.SetActive(true);
			// Tabs 3 and 4 hand their window content to other components.
			GUILayout.Window(3,mainWindow,stageGMCommand.MainWindowFunc,"Stage Controller");
		}else if(GMMenuEnableState[4] == true){
			bg.SetActive(true);
			GUILayout.Window(4,mainWindow,equipCollectionInfo.MainWindowFunc,"Acievement Info");
		}else{
			// With no tab open the background is hidden.
			bg.SetActive(false);
		}

        
    }

	/// <summary>
	/// Empties PlayerBag, sets each props slot to null and clears equipment slots 0 to 3 on each
	/// character, then returns true.
	/// </summary>
	private bool clearAllItemAndEquip()
	{
		mdc.PlayerBag.clear_AllItems();
		for(int i=0; i<mdc.PropsSlot.Length; ++i){
            mdc.PropsSlot[i] = null;
        }

        for (int i = 0; i < mdc.CharacterInfo.Length; ++i) {
            for (int j = 0; j < 4; ++j) {
				mdc.CharacterInfo[i].ClearWearingEquip(j);
            }
        }

        return true;
	}

    /// <summary>
    /// The equipment is added to playerItemBag, and the achievement check runs with the item ID
    /// whether the add succeeded or not; the return value is the add result.
    /// </summary>
    private bool makeItem(Equipment whichItem)
    {
		bool booAddFinish = mdc.playerItemBag.add_ItemToBag(whichItem);
		
		AchievementManager.AddEquipCheck(whichItem.ItemID);
		
        if (!booAddFinish)
            return false;
        return true;
    }

    /// <summary>
    /// Stops at the first character whose ClearAllSkill fails and returns false; characters before
    /// it stay cleared.
    /// </summary>
    private bool clearAllSkill()
    {
        for (int i = 0; i < mdc.CharacterInfo.Length; ++i)
        {
            if (!mdc.CharacterInfo[i].ClearAllSkill())
                return false;
        }
        return true;
    }


    private bool learnAllSkill()
    {
		return false;
    }

    /// <summary>
    /// Rebuilds the three ON/OFF labels from the static flags, reloads the money field from
    /// PlayerData.money and clears the item ID and the message. It runs on each tab switch and each
    /// toggle, so typed but unsubmitted money or item text is overwritten.
    /// </summary>
    private void changeStatusString()
    {
        if (GMCommandEnabled == false)
            gmCmdStr = "GM Command: OFF";
        else
            gmCmdStr = "GM Command: ON";


        if (debugFunctionEnabled == false)
            debugStr = "Debug Function: OFF";
        else
            debugStr = "Debug Function: ON";
		
		if(charaRestrictEnabled == false)
			chaRestricStr = "Restriction On Hiring Character: OFF";
        else
            chaRestricStr = "Restriction On Hiring Character: ON";


        moneyNumStr = PlayerData.money.ToString();

        itemIDStr = string.Empty;

        GMCommandMsg = string.Empty;
    }

    /// <summary>
    /// Example: with tab 1 open, pressing tab 1 closes everything and leaves nowMenuIndex at 1,
    /// while pressing tab 3 closes tab 1 and opens tab 3.
    /// </summary>
    private void switchMenu(int index){

		if(index == nowMenuIndex && GMMenuEnableState[index] == true){
			CloseAllGMMenuEnableState();
			return ;
		}
		
		CloseAllGMMenuEnableState();
		
		GMMenuEnableState[index] = true;
		
		nowMenuIndex = index;
		// Refreshes the labels so a newly opened tab shows current values.
		changeStatusString();
	}
	
	private void CloseAllGMMenuEnableState(){
		
		for(int i=0;i<GMMenuEnableState.Length;++i) GMMenuEnableState[i] = false;
		
	}

    /// <summary>
    /// Shared window function for tabs 0 to 2; windowID picks the section, and the message box at
    /// the end is drawn for all three.
    /// </summary>
    void mainWindowFunc(int windowID)
    {
		if(windowID == 0){
			GUILayout.BeginHorizontal();
            {
                GUILayout.Box(gmCmdStr, GUILayout.Height(btnHeight));
                if (GUILayout.Button("ON/OFF", buttonStyleShort))
                {
                    GMCommandEnabled = !GMCommandEnabled;
					// FPSDisplay checks this flag each frame and shows or hides its text to match.
					FPSDisplay.displayFPS = GMCommandEnabled;
					
                    changeStatusString();
                }

            }
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            {
                GUILayout.Box(debugStr, GUILayout.Height(btnHeight));
                if (GUILayout.Button("ON/OFF", buttonStyleShort))
                {
                    debugFunctionEnabled = !debugFunctionEnabled;
                    changeStatusString();
                }
            }
            GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
            {
                GUILayout.Box(chaRestricStr, GUILayout.Height(btnHeight));
                if (GUILayout.Button("ON/OFF", buttonStyleShort))
                {
                    charaRestrictEnabled = !charaRestrictEnabled;
                    changeStatusString();
                }
            }
            GUILayout.EndHorizontal();

			
			
		}if(windowID == 1){
			// Window 1 covers money, items and stage progress.
			GUILayout.BeginHorizontal();
            {
                GUILayout.Box("How Much Money Do I Have", GUILayout.Height(btnHeight));
                moneyNumStr = GUILayout.TextField(moneyNumStr, GUILayout.Height(btnHeight));
                if (GUILayout.Button("I think this number is better" ,buttonStyleLong) )
                {
                    int counter;
                    // TryParse rejects text such as "abc" or "99999999999" (beyond int range) and
                    // leaves money unchanged; "-5" parses and is stored as is.
                    if (int.TryParse(moneyNumStr, out counter))
                    {
                        PlayerData.money = counter;
                        GMCommandMsg = "Here you are! Come back here if you need more. ;)";
                    }
                    else
                    {
                        GMCommandMsg = "FAILED: Oops! I think I can't agree with this number.";
                    }
                }
            }
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            {
                GUILayout.Box("Item ID", GUILayout.Height(btnHeight));
                itemIDStr = GUILayout.TextField(itemIDStr, GUILayout.Height(btnHeight));
                if (GUILayout.Button("I'll get whatever I want", buttonStyleLong))
                {
                    int Id;
                    if (int.TryParse(itemIDStr, out Id))
                    {
                        // Three outcomes: unknown ID, a successful add, or a failed add, which the
                        // message reports as a full bag.
                        Equipment whichItem = EquipmentTable.get_Equip(Id);
                        if (whichItem == null)
                            GMCommandMsg = "FAILED: I don't have this item. Try another.";
                        else if (makeItem(whichItem))
                            GMCommandMsg = "OKOK, I have already put it in your bag.";
                        else
                            GMCommandMsg = "FAILED: Looks like your bag is full! Don't be so greedy.";

                    }
                    else
                    {
                        GMCommandMsg = "FAILED: I said, \"Item ID\". Try again.";
                    }
                }
            }
            GUILayout.EndHorizontal();


            // Clears items and equipment through clearAllItemAndEquip; PlayerData.money is not
            // touched.
            if (GUILayout.Button("TAKE EVERYTHING AWAY from me! And also don't forget the bag. Don't touch my money btw!", buttonStyleVeryLong))
            {
				if(clearAllItemAndEquip())
					GMCommandMsg = "I've never heard this kind of request in my whole life. Anyway, done.";
				else
					GMCommandMsg = "FAILED: NOOOOO, don't let me do this. I just can't. ";
            }

			GUILayout.BeginHorizontal();
            {
                GUILayout.Box("PassedMapID", GUILayout.Height(btnHeight * 0.5f));
                passedmapIDStr = GUILayout.TextField(passedmapIDStr, GUILayout.Height(btnHeight * 0.5f));
                if (GUILayout.Button("Set",GUILayout.Height(btnHeight * 0.5f) )){
                    int counter;
                    // Text that does not parse is ignored with no message; the same holds for the
                    // hidden stage field below.
                    if (int.TryParse(passedmapIDStr, out counter)){
                        PlayerData.passedStage = counter;
                    }
                }
            }
            GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
            {
                GUILayout.Box("HidenPassedMapID", GUILayout.Height(btnHeight * 0.5f));
                hiddenpassedmapIDStr = GUILayout.TextField(hiddenpassedmapIDStr, GUILayout.Height(btnHeight *0.5f) );
                if (GUILayout.Button("Set" ,GUILayout.Height(btnHeight * 0.5f)))
                {
                    int counter;
                    if (int.TryParse(hiddenpassedmapIDStr, out counter)){
                        PlayerData.passedHiddenStage = counter;
                    }
                }
            }
            GUILayout.EndHorizontal();
			
			if (GUILayout.Button("Set Default System Setting", GUILayout.Height(btnHeight * 0.5f))){
                    SystemData.SetDefaultSystemOption();
            }
		}
		// Window 2 covers achievements and skills for every character through AchievementManager
		// and MenuDataCenter.
		if(windowID == 2){
			if (GUILayout.Button("ALL ACHIEVEMENT GET! Well, don't envy me. Go work hard to get more yourself.", buttonStyleVeryLong)){
				// The message depends on the boolean returned by AchievementManager.
				if(AchievementManager.CompleteAllAchievement())
					GMCommandMsg = "As you wish. Check your achievement menu now. :P";
				else
					GMCommandMsg = "FAILED: It seems you should work hard too.";
			}
			
			if (GUILayout.Button("CLEAR ALL ACHIEVEMENT. Sometimes I just want to be normal.", buttonStyleVeryLong)){
				if(AchievementManager.ClearAllAchievement())
					GMCommandMsg = "Now you're completely a normal man.";				
				else
					GMCommandMsg = "FAILED: Some mysterious power try to stop this. You're still the one.";
			}
			
			GUILayout.BeginHorizontal();
            {
                if (GUILayout.Button("ALL SKILL GET! (Default Level)", buttonStyleHalfLong))
                {
                   // The skill buttons set the message without checking any result.
                   mdc.AllPeopleLearnDefaultSkill();
                   GMCommandMsg = "Done. Remember, you can lead a horse to water, but you can't make him drink.";
                }

                if (GUILayout.Button("ALL SKILL GET! (Top Level)", buttonStyleHalfLong))
                {
                   mdc.AllPeopleLearnTopSkill();
                   GMCommandMsg = "Done. With great power comes great responsibility.";
                }

                
            }
            GUILayout.EndHorizontal();
			
			if (GUILayout.Button("CLEAR ALL SKILL. (Return to default setting)", buttonStyleVeryLong)){
                   mdc.AllPeopleRecoverToDefaultSkill();
                   GMCommandMsg = "Done. You're just like a baby.";
            }
			
		}
		
        // Shows the outcome of the last action; changeStatusString empties it on each tab switch
        // or toggle.
        GUILayout.Box(GMCommandMsg);
		
    }




}
