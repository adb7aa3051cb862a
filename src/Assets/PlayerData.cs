/*
 * Keeps the current player's progress as static state (money, stage progress, party, bag, prop
 * slots, login streak and assorted flags) and moves it to and from PlayerPrefs. SavePlayerData
 * joins the fields with underscores in a fixed order, encrypts the text with a key that is also
 * its PlayerPrefs key, and then writes a plain summary for the slot button. ReadFileSaveString
 * decrypts, splits and reads the fields back in that same order, and falls back to ResetData
 * defaults when the slot is empty. SetPassedMap records a cleared stage and sets LevelLoader flags
 * for what comes next, while the daily-login methods track a streak of consecutive calendar days.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using Muneris.AppEvent;
using Octane;

public class PlayerData
{
	/// <summary>
	/// Starting money, returned by the money getter while the encrypted field still holds its -1
	/// "unset" marker.
	/// </summary>
	public const int defaultMoney = 300;
	public const int defaultPassedStage = 0;
	
	public static int playerID = 0;
	
	public static int passedStage = 0;
	public static long passedHiddenStage = 0;
	
	public static float gameTimeSpan = 0f;
	public static string playerName = "Test";
	
	public static List<PC> PCList = new List<PC>();
	public static List<int> itemBag = new List<int>();
	public static List<int> GiftCode = new List<int>();
	/// <summary>
	/// Three prop slots holding item IDs, where -1 marks an empty slot; GetProps and RemoveProps
	/// index this array without bounds checks.
	/// </summary>
	public static int[] props = {-1,-1,-1};
	/// <summary>
	/// Party slots holding indexes into PCList, with -1 for an empty slot; SaveFileTitleData uses
	/// the first filled slot as a PCList index.
	/// </summary>
	public static int[] team = {-1,-1,-1,-1};
	
	/// <summary>
	/// Saved and loaded as plain ints, and reset to -1 by ResetData.
	/// </summary>
	public static int[] tutorialCompleteState = {-1,-1};
	public enum GameProcessStep{
		starting = -2,
		newRecord,
		op,
		tutorialChapter,
		firstChapter,
		others,
	}
	/// <summary>
	/// Stored in the save as its int value, so starting is -2, newRecord -1, op 0 and so on.
	/// SavePlayerData does nothing while the value is still starting.
	/// </summary>
	public static GameProcessStep gameProcessStep = GameProcessStep.starting;
	
	public static bool GoldDoubleFlag		= false;
	public static System.DateTime	LastLoginTime 		= new System.DateTime(1970,1,1);
	public static bool		CanReceiveEveryPacksFlag 	= false;
	public static bool		ReceivedPacksFlag		= false;
	public static bool 		isConnectedToInternet 		= false;
	public static int		ConsecutiveTimes		= 0;
	
	public static bool 		UnLockGodModeFlag		= false;
	public static bool		ShowMessageFor50MB		= false;
	
	public static DateTime	FirstloginInTime		= new DateTime(1970,1,1);
	
	public static bool		IsfeaturedOpen			= false;
	public static int		MoneyPackageLevel		= 0;
	public static int		ForPackageMoney			= 0;
	
	#region int money
	/// <summary>
	/// Holds DataLoader.Encrypt of the balance, with -1 meaning not yet set; ResetData puts it back
	/// to -1 so the next read yields defaultMoney.
	/// </summary>
	private static int intMoney = -1;
	/// <summary>
	/// The first read after a reset stores the encrypted default and returns 300 directly. Later
	/// reads decrypt the stored value.
	/// </summary>
	public static int money
	{
		get{
			if(intMoney < 0)
			{
				intMoney = DataLoader.Encrypt(defaultMoney);
				return defaultMoney;
			}
			return DataLoader.Decrypt(intMoney);
		}
		set{
			// Reading money here may itself set up the default, so preMoney is 300 on a fresh
			// record.
			int preMoney = money;
			intMoney = DataLoader.Encrypt(value);
			// Only increases are reported, and only by the difference: going from 300 to 500 calls
			// CheckMoney(200), while any decrease reports nothing.
			if(value > preMoney && intMoney >= 0)
			{
				AchievementManager.CheckMoney(value-preMoney);
			}
		}
	}
	#endregion
	public static void AddItemToBagInGame(int itemID)
	{
		PlayerData.itemBag.Add(itemID);
		AchievementManager.AddEquip(itemID);
	}
	
	#region Stage Control
	/// <summary>
	/// Call after a stage is cleared and while LevelLoader exists. It reads the stage ID, sets the
	/// follow-up flags on LevelLoader, and advances passedStage only on a first clear of a regular
	/// stage.
	/// </summary>
	public static void SetPassedMap()
	{
		if(LevelLoader.instance == null)
			return;
		
		LevelLoader.instance.needUpdateStroe = true;
		//受限於早期的設計，只能從stageName中解析出ID(不建議的作法)
		int curStageID = 0;
		// Takes the four characters starting at index 5 of stageName. If they are not numeric,
		// TryParse leaves curStageID at 0.
		int.TryParse( LevelLoader.instance.stageName.Substring(5, 4), out curStageID);
		if(SmallMapMenuManager.IsSubFinalStage(curStageID))
		{
			LevelLoader.instance.needEnterBigmap = true;
		}
		else if(curStageID == 807)
		{
			LevelLoader.instance.needEndingMovie = true;	
		}
		else if(curStageID == 907)
		{
			LevelLoader.instance.needLastEndingMovie = true;
		}
		
		// Hidden stages never move passedStage. Only a regular stage numbered above the current
		// record counts as a new clear.
		if(SmallMapMenuManager.IsHidenStage(curStageID))
		{
			SmallMapMenuManager.SetPassedHiddenStage(curStageID);
		}
		else if(curStageID > passedStage)
		{
			// This one-time flag is set on the first clear of stage 101, and only for the matching
			// IAP market setting; it is persisted right away through SaveSystemOption.
			if(curStageID == 101 && (VersionControl.iapMarket == IAPMarket.Uptown) && (SystemData.isShowHamiMoney == false) )
			{
				SystemData.NeedShowHamiMoney = true;
				SystemData.isShowHamiMoney = true;
				SystemData.SaveSystemOption();
			}
			#region for Muneris
			if(VersionControl.UseMuneris)
			{
				// Stage 103 splits as 103/100 = 1 and 103%100 = 3, which gives the event
				// "PLAYER_STAGE_01_LEVEL_03_FINISH".
				AppEvents.Report("PLAYER_STAGE_"+IntToString((int)(curStageID/100),2)+"_LEVEL_"+IntToString(curStageID%100,2)+"_FINISH");
			}	
			#endregion
			passedStage = curStageID;
			
			
			// needEnterBigmap was set above only for a sub-final stage, so a new big map unlocks
			// only the first time that stage is cleared.
			if(LevelLoader.instance.needEnterBigmap)
			{
				LevelLoader.instance.needUnlockNewBigMap = true;	
			}	
		}
		else
		{
			// Replaying an already cleared stage shrinks the boost: 3 becomes 3/2 - 0.5 = 1.
			StateControl.ClearCashBoost = StateControl.ClearCashBoost / 2f - 0.5f;
		}
		#region for Muneris
		if(VersionControl.UseMuneris)
		{
			if(curStageID == 103)
				AppEvents.Report("FinishedStage1-3");	
			else if(curStageID == 105)
				AppEvents.Report("FinishedStage1-5");	
			// Set on every cleared stage whenever that setting is on, not just on the two reported
			// stages.
			IsfeaturedOpen = true;
		}
		#endregion
	}
	#endregion
	
	#region string
	/// <summary>
	/// Left-pads prenum with zeros up to len digits. For example, IntToString(5, 2) counts one
	/// digit, adds one "0" and returns "05". A number that already has len digits or more is
	/// returned unchanged.
	/// </summary>
	public static string IntToString(int prenum,int len)
	{	
		int prelen = 1;
		int temp = prenum;
		while(temp >= 10)
		{
			temp = temp/10;
			prelen++;
		}
		
		string changestr = string.Empty;
		while(len>prelen)
		{
			changestr = changestr+"0";		
			prelen++;
		}
		changestr = changestr+string.Empty+prenum;
		
		return changestr ;
	}
	#endregion
	
	/// <summary>
	/// Returns the filled party slots in order, skipping -1 entries, so {0,1,-1,-1} gives {0,1}.
	/// </summary>
	public static int[] GetTeamPCsID()
	{
		List<int> tempTeam = new List<int>();
		for(int i=0; i<team.Length; i++)
		{
			if(team[i] >= 0)
			{
				tempTeam.Add(team[i]);
			}
		}
		return tempTeam.ToArray();
	}
	
	public static int GetProps(int slotIndex)
	{
		return props[slotIndex];
	}
	
	public static void RemoveProps(int slotIndex)
	{
		props[slotIndex] = -1;
	}
	
	#region Init Common Data
	/// <summary>
	/// Looks up the character's table row and fills a new PC, using the first-chapter layout or the
	/// default layout.
	/// </summary>
	public static PC BuildPCData(int goodGuyID, bool isFirstChapter)
	{
		GoodGuy goodGuy = GoodGuyTable.get_GoodGuy(goodGuyID);
		PC pc = new PC();
		if(isFirstChapter)
		{
			SetFirstChapterPCData(pc, goodGuyID, goodGuy);
		}
		else
		{
			SetDefultPCData(pc, goodGuyID, goodGuy);
		}
		
		return pc;
	}
	
	/// <summary>
	/// If the table has no row for the ID, the PC keeps its constructor defaults.
	/// </summary>
	public static void SetDefultPCData(PC pc, int goodGuyID, GoodGuy goodGuy)
	{
		if(goodGuy == null)
			return;
		
		pc.Level = goodGuy.level;
		pc.ChaID = goodGuyID;
		pc.EquipID[0] = goodGuy.defaultWeaponID;
		pc.EquipID[1] = goodGuy.defaultArmorID;
		pc.EquipID[2] = goodGuy.defaultGloveID;
		// With god mode enabled, the second active skill is learned in slot 1 and equipped instead
		// of the first.
		if(VersionControl.Ver_UnlockGodMode == false)
		{
			pc.LearnedActiveSkills[0] = goodGuy.activeSkill1ID;
			pc.ActiveSkills[0] = pc.LearnedActiveSkills[0];
		}
		else
		{
			pc.LearnedActiveSkills[1] = goodGuy.activeSkill2ID;
			pc.ActiveSkills[0] = pc.LearnedActiveSkills[1];
		}
		pc.LearnedPassiveSkills[0] = goodGuy.passiveSkill1ID;
		pc.PassiveSkills[0] = pc.LearnedPassiveSkills[0];
	}
	
	/// <summary>
	/// There is no null check here, so the goodGuyID must exist in GoodGuyTable. Three active
	/// skills are learned, and ID 98 takes skills 1, 3 and 5 instead of 1, 2 and 3.
	/// </summary>
	static void SetFirstChapterPCData(PC pc, int goodGuyID, GoodGuy goodGuy)
	{
		pc.Level = goodGuy.level;
		pc.ChaID = goodGuyID;
		pc.EquipID[0] = goodGuy.defaultWeaponID;
		pc.EquipID[1] = goodGuy.defaultArmorID;
		pc.EquipID[2] = goodGuy.defaultGloveID;
		if(goodGuyID == 98)
		{
			pc.LearnedActiveSkills[0] = goodGuy.activeSkill1ID;
			pc.LearnedActiveSkills[1] = goodGuy.activeSkill3ID;
			pc.LearnedActiveSkills[2] = goodGuy.activeSkill5ID;
		}
		else
		{
			pc.LearnedActiveSkills[0] = goodGuy.activeSkill1ID;
			pc.LearnedActiveSkills[1] = goodGuy.activeSkill2ID;
			pc.LearnedActiveSkills[2] = goodGuy.activeSkill3ID;
		}
		
		// Equips learned skills slot by slot, which requires LearnedActiveSkills to be at least as
		// long as ActiveSkills.
		for(int i=0; i<pc.ActiveSkills.Length; i++)
		{
			pc.ActiveSkills[i] = pc.LearnedActiveSkills[i];
		}
	}
	
	/// <summary>
	/// Replaces the party and prop slots with a starting setup. The flag recorded here tells
	/// SavePlayerData to swap the state for defaults before writing.
	/// </summary>
	public static void SetInitialTeamData(bool isFirstChapter)
	{
		usingFirstChapterSetting = isFirstChapter;
		PCList.Clear();
		if(isFirstChapter)
		{
			PCList.Add(BuildPCData(98, true));
			PCList.Add(BuildPCData(99, true));
			// The first-chapter setup fills all three prop slots; the default setup below empties
			// them.
			props[0] = 900000;
			props[1] = 910000;
			props[2] = 920000;
		}
		else
		{
			PC pc = BuildPCData(0, false);
			// The first character starts with no active skill equipped even though one is learned.
			// Both default characters' equipment is registered with AchievementManager.
			pc.ActiveSkills[0] = -1;
			PCList.Add(pc);
			AchievementManager.AddEquip(PCList[0].EquipID[0]);
			AchievementManager.AddEquip(PCList[0].EquipID[1]);
			AchievementManager.AddEquip(PCList[0].EquipID[2]);
			
			PCList.Add(BuildPCData(9, false));
			AchievementManager.AddEquip(PCList[1].EquipID[0]);
			AchievementManager.AddEquip(PCList[1].EquipID[1]);
			AchievementManager.AddEquip(PCList[1].EquipID[2]);
			
			for(int i=0; i<props.Length; i++)
			{
				props[i] = -1;	
			}
		
		}
		
		// Slots 0 and 1 point at the two PCs just added to PCList.
		team[0] = 0;
		team[1] = 1;
		for(int i=2; i<team.Length; i++)
			team[i] = -1;
	}
	
	/// <summary>
	/// Adds the time since the last mark and moves the mark forward, so repeated calls never count
	/// the same interval twice. For example, a start of 10s and Time.time of 70s adds 60.
	/// </summary>
	public static void UpdateGameTimeSpan()
	{
		gameTimeSpan += Time.time - gameStartTime;
		ResetGameStartTime();
	}
	
	public static void ResetGameStartTime()
	{
		gameStartTime = Time.time;
	}
	#endregion
	#region playerData I/O
	private static float gameStartTime = 0f;
	public static int curSaveFileID = -1;
	
	static bool usingFirstChapterSetting = false;
	/// <summary>
	/// Writes the active slot (curSaveFileID). ReadFileSaveString must read every field back in
	/// exactly this order, and both must see the same VersionControl flags, or later fields shift.
	/// </summary>
	public static void SavePlayerData()
	{
		if(gameProcessStep == GameProcessStep.starting)
			return;
		
		UpdateGameTimeSpan();
		
		// A first-chapter party is never written: ResetData replaces the whole state with the
		// default setup, keeping only play time and process step, and it also clears the flag.
		if(usingFirstChapterSetting)
		{
			float temp_gameTimeSpan = gameTimeSpan;
			GameProcessStep temp_gameProcessStep = gameProcessStep;
			ResetData();
			gameTimeSpan = temp_gameTimeSpan;
			gameProcessStep = temp_gameProcessStep;
		}
		
		StringBuilder saveString = new StringBuilder(200);
		// Play time is truncated to whole seconds.
		saveString.Append( ((int)gameTimeSpan).ToString() );//0
		saveString.Append("_");
		saveString.Append( ((int)gameProcessStep).ToString() );//1
		saveString.Append("_");
		saveString.Append( passedStage.ToString() );//2
		
		int itemBagCount = itemBag.Count;
		saveString.Append("_");
		saveString.Append( itemBagCount.ToString() );//3
		if(itemBagCount > 0)
		{
			for(int i=0; i<itemBagCount; i++)
			{
				saveString.Append("_");
				saveString.Append( itemBag[i].ToString() );
			}	
		}
		
		int PCListCount = PCList.Count;
		saveString.Append("_");
		saveString.Append( PCListCount.ToString() );
		if(PCListCount > 0)
		{
			for(int i=0; i<PCListCount; i++)
			{
				saveString.Append("_");
				// The reader takes one token per PC, so each PC's save string must contain no
				// underscore.
				saveString.Append( PCList[i].GetFileSaveString() );
			}	
		}
		
		for(int i=0; i<props.Length; i++)
		{
			saveString.Append("_");
			saveString.Append( props[i].ToString() );
		}
		for(int i=0; i<team.Length; i++)
		{
			saveString.Append("_");
			saveString.Append( team[i].ToString() );
		}
		saveString.Append("_");
		saveString.Append( BigMapMenuManager.curSmallMapID.ToString() );
		for(int i=0; i<tutorialCompleteState.Length; i++)
		{
			saveString.Append("_");
			saveString.Append( tutorialCompleteState[i] );
		}
		saveString.Append("_");
		saveString.Append( AchievementManager.earnedMoneyInGame.ToString() );
		saveString.Append("_");
		saveString.Append( passedHiddenStage.ToString() );
		saveString.Append("_");
		saveString.Append( AchievementManager.TotalMonsterNum.ToString() );
		saveString.Append("_");
		saveString.Append( AchievementManager.GetSavedString() );
		saveString.Append("_");
		saveString.Append( money.ToString() );
		// These optional trailing fields exist only under their flags. Bools are written as "True"
		// or "False", and dates in the current culture's format, which the reader parses back with
		// DateTime.TryParse.
		if(VersionControl.Ver_DoubleGold)
		{
			saveString.Append("_");
			saveString.Append( GoldDoubleFlag.ToString() );
		}
		if(VersionControl.Ver_EveryPacks)
		{
			saveString.Append("_");
			saveString.Append( ConsecutiveTimes.ToString() );
			saveString.Append("_");
			saveString.Append( ReceivedPacksFlag.ToString() );
			saveString.Append("_");
			saveString.Append( LastLoginTime.ToString() );
		}
		if(VersionControl.Ver_UnlockGodMode)
		{
			saveString.Append("_");
			saveString.Append( UnLockGodModeFlag.ToString() );
		}
		// Muneris
		if(VersionControl.UseMuneris)
		{
			saveString.Append("_");
			saveString.Append( FirstloginInTime.ToString() );
			// Muneris package
			saveString.Append("_");
			saveString.Append( MoneyPackageLevel.ToString() );
			saveString.Append("_");
			saveString.Append( ForPackageMoney.ToString() );
		}
		
		// The same string serves as the PlayerPrefs key and the encryption key for this slot.
		string key = "PlayerData"+curSaveFileID.ToString();
		string cipher = EncryptAES.encrypt(saveString.ToString(), key);
		PlayerPrefs.SetString(key, cipher);				
		
		SaveFileTitleData();
	}
	
	/// <summary>
	/// Writes "iconID_money_seconds" unencrypted for the slot's record button, then flushes
	/// PlayerPrefs to disk.
	/// </summary>
	public static void SaveFileTitleData()
	{
		int leaderChaID = -1;
		for(int i=0; i<team.Length; ++i)
		{
			if(team[i] != -1)
			{
				leaderChaID=team[i];
				break;
			}
		}
				
		int iconID = 0;
		GoodGuy goodGuy = null;
		// When the party list is empty, the icon comes from character 0.
		if(PCList.Count > 0)
		{
			goodGuy = GoodGuyTable.get_GoodGuy(PCList[leaderChaID].ChaID);
		}
		else
		{
			goodGuy = GoodGuyTable.get_GoodGuy(iconID);
		}
		
		
		StringBuilder saveString = new StringBuilder(6+playerName.Length);
		saveString.Append( goodGuy.iconID.ToString() );
		saveString.Append("_");
		saveString.Append( money.ToString() );
		saveString.Append("_");
		saveString.Append( ((int)gameTimeSpan).ToString() );
		
		PlayerPrefs.SetString("RecordButton"+curSaveFileID.ToString(), saveString.ToString() );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Loads a slot and makes it the current one, so later saves overwrite the same slot.
	/// </summary>
	public static void ReadFileSaveString(int savedFileID)
	{
		curSaveFileID = savedFileID;
		string saveKey = "PlayerData"+savedFileID.ToString();
		
		// A missing key returns "nothing", and the slot is then filled with ResetData defaults.
		string saveString = PlayerPrefs.GetString(saveKey, "nothing");
		LevelLoader.instance.needEnterBigmap = false;
		
		ResetGameStartTime();
		if( saveString == null || saveString == "nothing" )
		{
			ResetData();
			return;	
		}
		
		saveString = EncryptAES.decrypt(saveString, saveKey);
		
		#region Check Inject
		bool injectFlag = false;
		// The decrypted text is flagged when it is 32 characters or shorter, or when its last 32
		// characters contain an underscore. Otherwise the final 33 characters are dropped before
		// splitting.
		if(saveString.Length <= 32 || saveString.Substring(saveString.Length-32).IndexOf("_") != -1)
		{
			injectFlag = true;
		}
		else
		{
			saveString = saveString.Substring(0,saveString.Length-33);
		}
		#endregion
		
		string[] saveStrings = saveString.Split('_');
		if(saveStrings == null)
			return;
		
		if(saveStrings[0] == null || saveStrings[0] == string.Empty)
			return;
		
		int strIndex = 0;
		// int.Parse throws on a non-numeric field, and nothing in this method catches it.
		gameTimeSpan = int.Parse(saveStrings[strIndex]);
		strIndex++;
		gameProcessStep = (GameProcessStep)int.Parse(saveStrings[strIndex]);
		strIndex++;
		passedStage = int.Parse(saveStrings[strIndex]);
		// A passedStage of 0 or a sub-final stage sends the player to the big map.
		if(SmallMapMenuManager.IsSubFinalStage(passedStage) || (passedStage == 0) )
		{
			LevelLoader.instance.needEnterBigmap = true;
		}
		strIndex++;
		
		int itemBagCount = int.Parse(saveStrings[strIndex]);
		strIndex++;
		itemBag.Clear();
		for(int i=0; i<itemBagCount; i++)
		{
			itemBag.Add( int.Parse( saveStrings[strIndex] ) );
			strIndex++;
		}
		
		// The variable is reused here as the PC count.
		itemBagCount = int.Parse(saveStrings[strIndex]);
		strIndex++;
		PCList.Clear();
		for(int i=0; i<itemBagCount; i++)
		{
			PC pc = new PC();
			pc.ReadFileSaveString(saveStrings[strIndex]);
			strIndex++;
			
			PCList.Add(pc);
		}

		for(int i=0; i<props.Length; i++)
		{
			props[i] = int.Parse(saveStrings[strIndex]);
			strIndex++;
		}
		for(int i=0; i<team.Length; i++)
		{
			team[i] = int.Parse(saveStrings[strIndex]);
			strIndex++;
		}
		// Every field from here on is optional: when the save is shorter, the current value is
		// kept, but the index still advances so later positions stay aligned.
		if(strIndex < saveStrings.Length)
		{
			BigMapMenuManager.curSmallMapID = int.Parse(saveStrings[strIndex]);	
		}
		strIndex++;
		for(int i=0; i<tutorialCompleteState.Length; i++)
		{
			if(strIndex < saveStrings.Length)
			{
				tutorialCompleteState[i] = int.Parse(saveStrings[strIndex]);	
			}
			strIndex++;
		}
		// Achievements are cleared before loading so that a save without an achievement field
		// starts from empty.
		AchievementManager.ResetAllAchievement();
		if(strIndex < saveStrings.Length)
		{
			AchievementManager.earnedMoneyInGame = int.Parse(saveStrings[strIndex]);
		}
		strIndex++;
		if(strIndex < saveStrings.Length)
		{
			passedHiddenStage = long.Parse(saveStrings[strIndex]);
		}
		strIndex++;
		if(strIndex < saveStrings.Length)
		{
			AchievementManager.TotalMonsterNum = int.Parse(saveStrings[strIndex]);
		}
		else
		{
			AchievementManager.TotalMonsterNum = 0;
		}
		strIndex++;
		if(strIndex < saveStrings.Length)
		{
			if(saveStrings[strIndex] != string.Empty)
			{
				AchievementManager.ReadSavedString(saveStrings[strIndex]);
			}
			else
			{
				AchievementManager.ReadSavedString(string.Empty);
			}
		}
		else
		{
			AchievementManager.ReadSavedString(string.Empty);
		}
		strIndex++;
		if(strIndex < saveStrings.Length)
		{
			// Going through the setter reports any increase over the current balance to
			// AchievementManager.
			money = int.Parse(saveStrings[strIndex]);	
		}
		strIndex++;
		if(VersionControl.Ver_DoubleGold)
		{
			if(strIndex < saveStrings.Length)
			{
				GoldDoubleFlag = bool.Parse(saveStrings[strIndex]);	
			}
			strIndex++;
		}
			if(VersionControl.Ver_EveryPacks)
		{
			if(strIndex < saveStrings.Length)
			{
				ConsecutiveTimes = int.Parse(saveStrings[strIndex]);	
			}
			strIndex++;
			if(strIndex < saveStrings.Length)
			{
				ReceivedPacksFlag = bool.Parse(saveStrings[strIndex]);
			}
			strIndex++;
			DateTime parsedLoginTime;
			// A missing or unparseable last-login date starts a new streak.
			if(strIndex < saveStrings.Length && DateTime.TryParse(saveStrings[strIndex], out parsedLoginTime))
			{
				LastLoginTime = parsedLoginTime;
				if(VersionControl.NoUseMechineTime)
					SetEveryDayLoginNumByMechine(LastLoginTime);
				else
					SetEveryDayLoginNumByMechine(LastLoginTime);
			}
			else
			{
				InitEveryDayLoginNum();
			}
			strIndex++;
		}
		if(VersionControl.Ver_UnlockGodMode)
		{
			if(strIndex < saveStrings.Length)
			{
				UnLockGodModeFlag = bool.Parse(saveStrings[strIndex]);
			}
			strIndex++;
		}
		// for Muneris
		if(VersionControl.UseMuneris)
		{
			DateTime parsedFirstLoginTime;
			if(strIndex < saveStrings.Length && DateTime.TryParse(saveStrings[strIndex], out parsedFirstLoginTime))
			{
				FirstloginInTime = parsedFirstLoginTime;
				CheckLoginDays();
			}
			else
			{
				InitFirstLoginTime();
			}
			strIndex++;
			if(strIndex < saveStrings.Length)
			{
				MoneyPackageLevel = int.Parse(saveStrings[strIndex]);	
			}
			strIndex++;
			if(strIndex < saveStrings.Length)
			{
				ForPackageMoney = int.Parse(saveStrings[strIndex]);	
			}
			strIndex++;
		}
		// A flagged save is wiped with ResetData when money is high for the play time. Under
		// UseMuneris, money bought through packages is excluded. For example, 900 seconds with
		// 60,000,000 passes the second test and resets, while 1200 seconds with the same amount is
		// kept.
		if(injectFlag)
		{
			if(VersionControl.UseMuneris)
			{
				int notForMoney = money - ForPackageMoney;
				if(gameTimeSpan < 1800 && notForMoney >= 500000000)
				{
					ResetData();
				}
				else if(gameTimeSpan < 1000 && notForMoney >= 50000000)
				{
					ResetData();
				}
			}
			else
			{
				if(gameTimeSpan < 1800 && money >= 500000000)
				{
					ResetData();
				}
				else if(gameTimeSpan < 1000 && money >= 50000000)
				{
					ResetData();
				}
			}
		}
	}
	
	/// <summary>
	/// Restores a new-record state with default money, an empty bag plus item 900000, the default
	/// two-character party, and cleared progress and achievements. It also sets LevelLoader to
	/// refresh and enter the big map.
	/// </summary>
	public static void ResetData()
	{
		passedStage = 0;
		BigMapMenuManager.curSmallMapID = 0;
		gameProcessStep = GameProcessStep.newRecord;
		gameTimeSpan = 0f;
		intMoney = -1;
		
		// The login-streak state is kept when the reset comes from leaving a first-chapter setup,
		// as in SavePlayerData.
		if(VersionControl.Ver_EveryPacks && !usingFirstChapterSetting)
		{
			Debug.Log("check Every Day Login Num Reset Status!!");
			CanReceiveEveryPacksFlag = false;
			ReceivedPacksFlag = false;
			ConsecutiveTimes = 0;
			isConnectedToInternet = false;
		}
		
		usingFirstChapterSetting = false;
		
		AchievementManager.ResetAllAchievement();
		
		itemBag.Clear();
		
		AddItemToBagInGame(900000);
		SetInitialTeamData(false);
		
		for(int i=0; i<tutorialCompleteState.Length; i++)
		{
			tutorialCompleteState[i] = -1;
		}
		if(LevelLoader.instance != null)
		{
			LevelLoader.instance.needUpdateStroe = true;
			LevelLoader.instance.needEnterBigmap = true;
		}
		
		passedHiddenStage = 0;
		if(VersionControl.Ver_DoubleGold)
		{
			GoldDoubleFlag = false;
		}
		if(VersionControl.Ver_UnlockGodMode)
		{
			UnLockGodModeFlag = false;
			MoneyPackageLevel = 0;
			ForPackageMoney = 0;
		}
	}
	
	/// <summary>
	/// Removes both the encrypted data and the button summary for the slot, without calling
	/// PlayerPrefs.Save.
	/// </summary>
	public static void DeleteSavedFile(int savedFileID)
	{
		string strSavedFileID = savedFileID.ToString();
		PlayerPrefs.DeleteKey("PlayerData"+strSavedFileID);
		PlayerPrefs.DeleteKey("RecordButton"+strSavedFileID);
	}
	#endregion
	//每日登入相關function
	public static bool CheckConnect()
	{
		isConnectedToInternet = false;
		
		// Only local-area reachability counts; carrier data leaves the flag false.
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			isConnectedToInternet = true;
		}
		
		return isConnectedToInternet;
	}
	
	/// <summary>
	/// Starts a new streak at 1 with the pack claimable. Under NoUseMechineTime this requires
	/// CheckConnect to succeed, and otherwise the pack stays unavailable.
	/// </summary>
	public static void InitEveryDayLoginNum()
	{
		if(VersionControl.NoUseMechineTime)
		{
			if(CheckConnect())
			{
				try
				{
					LastLoginTime = System.DateTime.Now;

					ConsecutiveTimes = 1;
					ReceivedPacksFlag = false;
					CanReceiveEveryPacksFlag = true;
				}
				catch
				{
					CanReceiveEveryPacksFlag = false;
				}
			}
			else
			{
				CanReceiveEveryPacksFlag = false;
			}
		}
		else
		{
			LastLoginTime = System.DateTime.Now;
			ConsecutiveTimes = 1;
			ReceivedPacksFlag = false;
			CanReceiveEveryPacksFlag = true;
		}
	}
	
	
	/// <summary>
	/// Compares calendar dates only. A last login at 23:50 followed by one at 00:10 the next day
	/// counts as 1 day.
	/// </summary>
	public static void SetEveryDayLoginNumByMechine(System.DateTime tempLastLoginTime)
	{
		System.DateTime now = System.DateTime.Now;
		System.DateTime date1 = new System.DateTime(tempLastLoginTime.Year, tempLastLoginTime.Month, tempLastLoginTime.Day);
		System.DateTime date2 = new System.DateTime(now.Year, now.Month, now.Day);
		
		System.TimeSpan days_elapsed = new System.TimeSpan(date2.Ticks - date1.Ticks);
		
		if(days_elapsed.Days ==0)
		{
			if(ReceivedPacksFlag)
			{
				CanReceiveEveryPacksFlag = false;
			}
			else
			{
				CanReceiveEveryPacksFlag = true;
			}
		}
		else if(days_elapsed.Days ==1)
		{
			LastLoginTime = now;
			ConsecutiveTimes = ConsecutiveTimes + 1;
			// The streak runs from 1 to 5 and wraps: 5 + 1 = 6, and 6 % 6 == 0 resets it to 1.
			if(ConsecutiveTimes%6 == 0 )
				ConsecutiveTimes = 1;
			ReceivedPacksFlag = false;
			CanReceiveEveryPacksFlag = true;
		}
		else
		{
			// A gap longer than a day, or a clock that moved backwards, gives any other day count
			// and restarts the streak.
			LastLoginTime = now;
			ConsecutiveTimes = 1;
			ReceivedPacksFlag = false;
			CanReceiveEveryPacksFlag = true;
		}
	}
		
	// Muneris
	public static void InitFirstLoginTime()
	{
		FirstloginInTime = System.DateTime.Now;
		AppEvents.Report("PlayAgainOnNextDay");
	}
	
	/// <summary>
	/// Counts calendar days since the first login and reports an event only when the count is
	/// exactly 3 or 4.
	/// </summary>
	public static void CheckLoginDays()
	{	
		System.DateTime now = System.DateTime.Now;
		System.DateTime date1 = new System.DateTime(FirstloginInTime.Year, FirstloginInTime.Month, FirstloginInTime.Day);
       		System.DateTime date2 = new System.DateTime(now.Year, now.Month, now.Day);
				
		System.TimeSpan days_elapsed = new System.TimeSpan(date2.Ticks - date1.Ticks);	
		
		if(days_elapsed.Days ==4)
		{
			AppEvents.Report("PlayAgainOn4thDay");
		}
		else if(days_elapsed.Days ==3)
		{
			AppEvents.Report("PlayAgainOn3rdDay");
		}
	}

}
