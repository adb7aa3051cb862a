using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour 
{
	public static List<int> weapon = new List<int>();
	public static List<int> armor = new List<int>();
	public static List<int> gloves = new List<int>();
	public static List<int> decoration = new List<int>();
	public static List<int> patchweapon = new List<int>();
	public static List<int> patcharmor = new List<int>();
	public static List<int> patchgloves = new List<int>();
	public static List<int> patchdecoration = new List<int>();
	public static List<AchievementData> playerAchievement;
	public static List<AchievementData> newAchievement;
	
	public static int earnedMoneyInGame = 0;
	private static int totalMonsterNum;
	private static string saveDataStr;
	public static List<int> FBAchievement;
	public static List<int> TwitterAchievement;
	public static float passedStageTime;
	public static bool isWin;
	
	public const int SHARED_REWARD_MONEY = 500; //the money to reward a player after share an achievement on FB or Twitter
	
	public static int TotalMonsterNum
	{
		get
		{
			return totalMonsterNum;
		}
		set
		{
			totalMonsterNum = value;
		}
	}
	
	void OnDestroy()
	{
		weapon.Clear();
		weapon = null;
		
		armor.Clear();
		armor = null;
		
		gloves.Clear();
		gloves = null;
		
		decoration.Clear();
		decoration = null;
		
		patchweapon.Clear();
		patchweapon = null;
		
		patcharmor.Clear();
		patcharmor = null;
		
		patchgloves.Clear();
		patchgloves = null;
		
		patchdecoration.Clear();
		patchdecoration = null;

		if (playerAchievement != null)
		{ 
			playerAchievement.Clear(); 
			playerAchievement = null;
		}	
		
		if (newAchievement != null)
		{
			newAchievement.Clear(); 
			newAchievement = null;
		}
		
		if (FBAchievement != null){
			FBAchievement.Clear();
			FBAchievement = null;
		}
		
		if (TwitterAchievement != null){
			TwitterAchievement.Clear();
			TwitterAchievement = null;
		}
		
		saveDataStr = null;
	}
	
	// initial
	void Start() 
	{
		totalMonsterNum = 0;
		// OnDestroy nulls these eight lists, so they are rebuilt only when missing. The other four
		// lists are always replaced.
		if (weapon == null) {weapon = new List<int>();}
		if (armor == null) {armor = new List<int>();}
		if (gloves == null) {gloves = new List<int>();}
		if (decoration == null) {decoration = new List<int>();}
		if (patchweapon == null) {patchweapon = new List<int>();}
		if (patcharmor == null) {patcharmor = new List<int>();}
		if (patchgloves == null) {patchgloves = new List<int>();}
		if (patchdecoration == null) {patchdecoration = new List<int>();}
		playerAchievement = new List<AchievementData>();
		newAchievement = new List<AchievementData>();
		FBAchievement = new List<int>();
		TwitterAchievement = new List<int>();
		
		// -1 means no timed clear is recorded, and Check_QuickStageClear then completes nothing.
		passedStageTime = -1;
		isWin = false;
		
		switch (VersionControl.VersionType)
		{
			case (VersionControl.Type.NCSC):
				break;
				
			case (VersionControl.Type.Nib):
				break;
			
			case (VersionControl.Type.Knowledge):
				break;
		}
		
		// The component is disabled after setup; the static API keeps working because nothing here
		// depends on the component being enabled.
		this.enabled=false;
	}
	
	//check every achievement if the player has completed or not after a stage cleared
	public static void StageClearCheck() 
	{
        Check_SpecificStageClear();
        Check_QuickStageClear();
        Check_AllStageClear();
        Check_DefeatMonster();
        Check_PlayerLevel();
        Check_GetAllWeapon();
        Check_GetAllArmor();
        Check_GetAllGloves();
        Check_GetAllDecoration();
        Check_GetAllPatchWeapon();
        Check_GetAllPatchArmor();
        Check_GetAllPatchGloves();
        Check_GetAllPatchDecoration();
        Check_AllPatchStageClear();
        // Runs after the other checks so achievements earned in this pass count toward the totals.
        // The window is shown last so it can include them.
        Check_AllChievementGet();
        ShowAchievementWindow();
	}
    public static void Check_SpecificStageClear()
    {
        int neededStage = 0;
        for (int i = 0; i < AchievementLoader.SpecificStageClear.Count; i++)
        {
            neededStage = AchievementLoader.SpecificStageClear[i].intReasonParam;
            // Hidden stages are tracked separately from the linear passedStage counter, so they
            // need their own test.
            if (SmallMapMenuManager.IsHidenStage(neededStage))
            {
                if (SmallMapMenuManager.IsPassedHiddenStage(neededStage))
                {
                    SetAchievementComplete(AchievementLoader.SpecificStageClear[i]);
                }
            }
            else
            {
                if (PlayerData.passedStage >= neededStage)
                {
                    SetAchievementComplete(AchievementLoader.SpecificStageClear[i]);
                }
            }
        }
    }
    public static void Check_QuickStageClear()
    {
        for (int i = 0; i < AchievementLoader.QuickStageClear.Count; i++)
        {
            if (passedStageTime != -1)
            {
                if (PlayerData.passedStage >= AchievementLoader.QuickStageClear[i].intReasonParam
                    && passedStageTime <= AchievementLoader.QuickStageClear[i].intReasonParam2)
                {
                    SetAchievementComplete(AchievementLoader.QuickStageClear[i]);
                }
            }
        }
    }
    public static void Check_AllStageClear()
    {
        if (PlayerData.passedStage >= 807
            && (PlayerData.passedHiddenStage % 100000) >= 11111)
        {
            SetAchievementComplete(AchievementLoader.AllStageClear);
        }
    }
    public static void Check_AllPatchStageClear()
    {
        if (PlayerData.passedStage >= 907
            && (PlayerData.passedHiddenStage) >= 1111111)
        {
            Debug.Log("OPENED");
            SetAchievementComplete(AchievementLoader.AllPatchStageClear);
        }
    }
    public static void Check_HavingGold()
    {
        for (int i = 0; i < AchievementLoader.HavingGold.Count; i++)
        {
            if (earnedMoneyInGame >= AchievementLoader.HavingGold[i].intReasonParam)
            {
                SetAchievementComplete(AchievementLoader.HavingGold[i]);
            }
        }
    }

    public static void Check_DefeatMonster()
    {
        for (int i = 0; i < AchievementLoader.DefeatMonster.Count; i++)
        {
            if (totalMonsterNum >= AchievementLoader.DefeatMonster[i].intReasonParam)
            {
                SetAchievementComplete(AchievementLoader.DefeatMonster[i]);
            }
        }
    }
    public static void Check_PlayerLevel()
    {
        AchievementData data;
        int playerNum = 0;

        for (int i = 0; i < AchievementLoader.PlayerLevel.Count; i++)
        {
            data = AchievementLoader.PlayerLevel[i];
            // Earned entries are skipped so the character scan runs only for achievements still
            // open.
            if (playerAchievement.Contains(data))
            {
                continue;
            }
            playerNum = 0;
            for (int j = 0; j < PlayerData.PCList.Count; j++)
            {
                if (PlayerData.PCList[j].Level >= data.intReasonParam2)
                {
                    playerNum++;
                }
            }
            if (playerNum >= data.intReasonParam)
            {
                SetAchievementComplete(data);
            }
        }
    }
    public static void Check_GetAllWeapon()
    {
        // Lists hold distinct base ids, so reaching the key count means every entry has been
        // collected.
        if (weapon.Count >= EquipmentTable.weaponKeys.Length)
        {
            SetAchievementComplete(AchievementLoader.GetAllWeapon);
        }
    }

    public static void Check_GetAllArmor()
    {
        if (armor.Count >= EquipmentTable.armorKeys.Length)
        {
            SetAchievementComplete(AchievementLoader.GetAllArmor);
        }
    }

    public static void Check_GetAllGloves()
    {
        if (gloves.Count >= EquipmentTable.glovesKeys.Length)
        {
            SetAchievementComplete(AchievementLoader.GetAllGloves);
        }
    }

    public static void Check_GetAllDecoration()
    {
        if (decoration.Count >= EquipmentTable.decorationKeys.Length)
        {
            SetAchievementComplete(AchievementLoader.GetAllDecoration);
        }
    }

    public static void Check_GetAllPatchWeapon()
    {
        if (patchweapon.Count >= EquipmentTable.patchweaponKeys.Length)
        {
            SetAchievementComplete(AchievementLoader.GetAllPatchWeapon);
        }
    }

    public static void Check_GetAllPatchArmor()
    {
        if (patcharmor.Count >= EquipmentTable.patcharmorKeys.Length)
        {
            SetAchievementComplete(AchievementLoader.GetAllPatchArmor);
        }
    }

    public static void Check_GetAllPatchGloves()
    {
        if (patchgloves.Count >= EquipmentTable.patchglovesKeys.Length)
        {
            SetAchievementComplete(AchievementLoader.GetAllPatchGloves);
        }
    }

    public static void Check_GetAllPatchDecoration()
    {
        if (patchdecoration.Count >= EquipmentTable.patchdecorationKeys.Length)
        {
            SetAchievementComplete(AchievementLoader.GetAllPatchDecoration);
        }
    }
    public static void Check_AllChievementGet()
    {
        int normalAchievement = 0;
        int patchAchievement = 0;

        for (int i = 0; i < playerAchievement.Count; i++)
        {
            // Ids below 11000 count as normal achievements and the rest as patch ones. The two
            // totals are checked against separate thresholds.
            if (playerAchievement[i].intID < 11000)
                normalAchievement++;
            else
                patchAchievement++;
        }

        if (normalAchievement >= 43)
            SetAchievementComplete(AchievementLoader.AllAchievementGet);
        if (patchAchievement >= 10)
            SetAchievementComplete(AchievementLoader.AllPatchAchievementGet);
    }
	//when earning money in game, check if the amount of money meets the requirement of any achievement
	public static void CheckMoney(int addedMoney)                    
	{
		// This is a running total of earnings, not the current balance, so spending never lowers
		// it.
		earnedMoneyInGame += addedMoney;
        Check_HavingGold();
		ShowAchievementWindow();
	}
	
	//when earning an equipment, check if this equipment was the first one the player got. 
	//if the equipment is new to the player, save this equipment to generate an achievement
	//@param equipID: the id of the new equip
	//return true (success) or return false (the equip is already exist)
	public static bool AddEquip(int equipID)
	{
		// Drops the last digit so variants share one entry, e.g. 123457 becomes 123450. Saved as
		// "e123450-,".
		equipID -= equipID %10;
		if(!AddEquipData(equipID))
			return false;	
		string str="e"+ equipID.ToString() + "-,";
		AddToSavedString(str);
		return true;
	}
	
	private static bool AddEquipData(int equipID)
	{
		// The hundred-thousands digit picks the category, e.g. 123450 / 100000 = 1 goes to armor.
		// Only quotients 0 to 7 are stored; anything else returns false and is not saved.
		switch (equipID / 100000)
		{
			case 0:
				if(!weapon.Contains(equipID))
				{
					weapon.Add(equipID);
					return true;
				} 
				break;
			case 1:
				if(!armor.Contains(equipID))
				{
					armor.Add(equipID);
					return true;
				} 
			break;
			case 2:
				if(!gloves.Contains(equipID))
				{
					gloves.Add(equipID);
					return true;
				} 
			break;
			case 3:
				if(!decoration.Contains(equipID))
				{
					decoration.Add(equipID);
					return true;
				} 
			break;
			case 4:
				if(!patchweapon.Contains(equipID))
				{
					patchweapon.Add(equipID);
					return true;
				} 
			break;
			case 5:
				if(!patcharmor.Contains(equipID))
				{
					patcharmor.Add(equipID);
					return true;
				}  
			break;
			case 6:
				if(!patchgloves.Contains(equipID))
				{
					patchgloves.Add(equipID);
					return true;
				}  
			break;
			case 7:
				if(!patchdecoration.Contains(equipID))
				{
					patchdecoration.Add(equipID);
					return true;
				}  
			break;
		}
		return false;
	}
	
	//check the four equip-related achievement if the player has completed or not after get new equipment 
	public static void AddEquipCheck(int equipID)
	{
		// Already-known equipment changes no counts, so the checks are skipped.
		if (!AddEquip(equipID)) 
			return;
        
		Check_GetAllWeapon();
		Check_GetAllGloves();
		Check_GetAllDecoration();
		Check_GetAllArmor();
		Check_GetAllPatchWeapon();
		Check_GetAllPatchGloves();
		Check_GetAllPatchDecoration();
		Check_GetAllPatchArmor();
		
		ShowAchievementWindow();
	}
	
	//if a new achievement is completed and the achievement window is not showing
	//then show the completed window
	private static void ShowAchievementWindow()
	{
		// Only the head of the new-achievement queue is shown, and only when no window is open and
		// a GUIAchievement control exists.
		if (newAchievement.Count > 0 && !GUIAchievement.IsShowing 
			&& GUIAchievement.control != null)
		{
			GUIAchievement.control.ShowCompleteGUI(newAchievement[0]);
		}
	}
	
	//if completed a achievement
	//1. prevent duplicate achievement
	//2. add the achievement to achievement string for saving
	//3. add the achievement to completed list
	//4. add the achievement to new achievement list
	//@param data: the data of the achievement completed
	private static void SetAchievementComplete(AchievementData data)
	{
		// Completing an achievement twice is a no-op, so each reward is granted and each id saved
		// only once.
		if (playerAchievement.Count != 0
			&& playerAchievement.Contains(data))
			return;
		AddToSavedString(data.intID.ToString() + ",");                 
		playerAchievement.Add(data);                                         
		newAchievement.Add(data);
		// Fires on every first completion, including those from CompleteAllAchievement.
		addReward(data.intRewardID, data.strRewardParam);
	}
	
	//call this method when defeat a monster to add then number of monster killed
	public static void defeatMonster()
	{ 
		totalMonsterNum++;
	}
	
	//when complete an achievement, check if this achievement has a reward
	//if a reward exist of the achievement, add the reward to the player
	//@param type:
	//				ADD_GOLD		=	the reward is gold
	//				GET_EQUIP		=	the reward is a new equip
	//@param rewardParam: the param used by the reward, it can be the amount of gold
	//						or the id of the new equip
	private static void addReward(int type, int rewardParam)
	{ 
		// Reward types other than ADD_GOLD and GET_EQUIP are ignored.
		switch ((RewardType)type)
		{
			case RewardType.ADD_GOLD:
				PlayerData.money += rewardParam;
				break;
			
			case RewardType.GET_EQUIP:
				PlayerData.itemBag.Add(rewardParam);
				break;
		}
	}
	
	/// <summary>
	/// An empty string resets the buffer instead of appending; ClearAllAchievement relies on this.
	/// </summary>
	private static void AddToSavedString(string data)
	{
		if (data != string.Empty)
		{
			saveDataStr += data;
		}
		else
		{ 
			saveDataStr = string.Empty; 
		}
	}
	
	//the function to add the achievement to Twitter-achievement list
	//@param achID: the id of the achievement (it must be one of playerAchievement list)
	//return true (the achievement has not been add) or false (the achievement was added already)
	public static bool addToTwitter(int achID)
	{
		// Each achievement is accepted once, so sharing it again returns false and is not saved
		// again.
		if (!TwitterAchievement.Contains(achID))
		{
			TwitterAchievement.Add(achID);
			AddToSavedString("t" + achID.ToString() + ",");
			return true;
		}
		return false;
	}
	
	//the function to add the achievement to Facebook-achievement list
	//@param achID: the id of the achievement (it must be one of playerAchievement list)
	//return true (the achievement has not been add) or false (the achievement was added already)
	public static bool addToFacebook(int achID)
	{
		if (!FBAchievement.Contains(achID))
		{
			FBAchievement.Add(achID);
			AddToSavedString("f" + achID.ToString() + ",");
			return true;
		}
		return false;
	}
	
	private static void loadAchievement(string decryptStr)
	{
		// Clearing first and then keeping the raw string as the save buffer means later
		// completions append to what was loaded.
		ClearAllAchievement();
		AddToSavedString(decryptStr);
		// Comma-separated tokens: "e<id>-" equipment, "m<n>" monster count, "f<id>"/"t<id>" shared
		// achievements, and a bare number for an earned achievement. Empty tokens from the
		// trailing comma are skipped.
		string[] splitStrs = decryptStr.Split(",".ToCharArray());
		
		for (int i = 0; i < splitStrs.Length; i++)
		{
			if (splitStrs[i].StartsWith("e"))
			{
				int seperatePos = splitStrs[i].IndexOf("-");
				// Reads between 'e' and '-': for "e123450-", the dash is at 7, so 6 characters
				// give 123450. AddEquipData is used so the token is not appended to the buffer a
				// second time.
				int weaponID = int.Parse(splitStrs[i].Substring(1, seperatePos -1));
				AddEquipData(weaponID);
			}
			else if(splitStrs[i].StartsWith("m"))
			{
				string mStr = splitStrs[i].Replace("m", string.Empty);
				if(!int.TryParse(mStr, out totalMonsterNum))
				{totalMonsterNum = 0;}
			}
			else if (splitStrs[i].StartsWith("f"))
			{
				string fStr = splitStrs[i].Replace("f", string.Empty);
				int fID = 0;
				if (!int.TryParse(fStr, out fID))
				{
					continue;
				}
				if (!FBAchievement.Contains(fID))
				{
					FBAchievement.Add(fID);
				}
			}
			else if (splitStrs[i].StartsWith("t"))
			{
				string tStr = splitStrs[i].Replace("t", string.Empty);
				int tID = 0;
				if (!int.TryParse(tStr, out tID))
				{
					continue;
				}
				if (!TwitterAchievement.Contains(tID))
				{
					TwitterAchievement.Add(tID);
				}
			}
			else if (splitStrs[i] != string.Empty)
			{
				// A malformed number throws, and an id missing from AchievementLoader.Data throws
				// KeyNotFoundException.
				int achievementID = int.Parse(splitStrs[i]);
				AchievementData data = AchievementLoader.Data[achievementID];
				
				// Loaded achievements go only to the earned list: they are not queued as new and
				// no rewards are granted again.
				if (!playerAchievement.Contains(data))
				{
					playerAchievement.Add(data);
				}
			}
		}
	}
	
	public static bool CompleteAllAchievement()
	{
		// Each entry is queued as new and its reward is granted, except for those already earned.
		foreach (int key in AchievementLoader.Data.Keys)
		{
			SetAchievementComplete(AchievementLoader.Data[key]);
		}
		return true;
	}
	
	//reset all the stuff related with achievements
	public static void ResetAllAchievement()
	{
		ClearAllAchievement();
		// The initial amount is counted as earnings for the gold achievements.
		earnedMoneyInGame = 300;//the initial amount of money player got
		totalMonsterNum = 0;
	}
	
	public static bool ClearAllAchievement()
	{
		if (weapon != null) {weapon.Clear();}
		if (armor != null) {armor.Clear();}
		if (gloves != null) {gloves.Clear();}
		if (decoration != null) {decoration.Clear();}
		if (patchweapon != null) {patchweapon.Clear();}
		if (patcharmor != null) {patcharmor.Clear();}
		if (patchgloves != null) {patchgloves.Clear();}
		if (patchdecoration != null) {patchdecoration.Clear();}
		
		if (newAchievement != null) {newAchievement.Clear();}
		if (playerAchievement != null) {playerAchievement.Clear();}
		if (FBAchievement != null) {FBAchievement.Clear();}
		if (TwitterAchievement != null) {TwitterAchievement.Clear();}
		
		AddToSavedString(string.Empty);
		return true;
	}
	
	public static void ReadSavedString(string achievementStr)
	{
		saveDataStr = string.Empty;
		loadAchievement(achievementStr);
	}
	
	public static string GetSavedString()
	{    
        return saveDataStr;
	}
}
