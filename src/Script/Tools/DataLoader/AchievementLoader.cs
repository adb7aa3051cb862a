/*
 * Loads achievement definitions from an XML resource into static tables. Load asks XmlLoader for
 * the file and, if XmlManager then reports it loaded, starts the ProcessData coroutine.
 * ProcessData parses each Achievement node into an AchievementData and passes it to
 * AddAchievementData, which files it by reason code. Callers read results through GetData, Keys,
 * the per-reason lists and the single entries once IsLoaded is true. OnApplicationQuit clears and
 * nulls the dictionary and lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One XML row; every field is an int, strRewardParam included.
/// </summary>
public class AchievementData
{
    public int intID;
    public int intTextID;
    public int intDesID;
    public int intIconID;
    public int intReasonID;
    public int intReasonParam;
    public int intReasonParam2;
    public int intRewardID;
    public int strRewardParam;
    public int intRewardTextID;
}

public class AchievementLoader : MonoBehaviour
{
    /// <summary>
    /// Keyed by intID; Dictionary.Add throws if two rows share an ID.
    /// </summary>
    public static Dictionary<int, AchievementData> Data = new Dictionary<int, AchievementData>();
    /// <summary>
    /// These lists collect every row for reasons that can have many entries.
    /// </summary>
    public static List<AchievementData> SpecificStageClear = new List<AchievementData>();
    public static List<AchievementData> HavingGold = new List<AchievementData>();
    public static List<AchievementData> DefeatMonster = new List<AchievementData>();
    public static List<AchievementData> PlayerLevel = new List<AchievementData>();
    public static List<AchievementData> QuickStageClear = new List<AchievementData>();

    /// <summary>
    /// Single-entry reasons; a later row with the same reason overwrites an earlier one.
    /// </summary>
    public static AchievementData GetAllWeapon;
    public static AchievementData GetAllArmor;
    public static AchievementData GetAllGloves;
    public static AchievementData GetAllDecoration;
    public static AchievementData AllStageClear;
    public static AchievementData AllAchievementGet;
    public static AchievementData GetAllPatchWeapon;
    public static AchievementData GetAllPatchArmor;
    public static AchievementData GetAllPatchGloves;
    public static AchievementData GetAllPatchDecoration;
    public static AchievementData AllPatchStageClear;
    public static AchievementData AllPatchAchievementGet;

    /// <summary>
    /// Set only at the end of ProcessData, so it stays false while the coroutine spreads parsing
    /// over several frames.
    /// </summary>
    private static bool m_Loaded = false;

    public static bool IsLoaded 
    { 
        get 
        { 
            return m_Loaded; 
        } 
    }

    public static int DataCount
    {
        get
        {
            return Data.Count;
        }
    }

    public static Dictionary<int,AchievementData>.KeyCollection Keys
    {
        get
        {
            return Data.Keys;
        }
    }

    public static AchievementData GetData(int key)
    {
        // An unknown key yields null instead of throwing.
        if (!Data.ContainsKey(key))
            return null;

        return Data[key];
    }

    void OnApplicationQuit()
    {
        Data.Clear();
        Data = null;
        SpecificStageClear.Clear();
        SpecificStageClear = null;
        HavingGold.Clear();
        HavingGold = null;
        DefeatMonster.Clear();
        DefeatMonster = null;
        PlayerLevel.Clear();
        PlayerLevel = null;
        QuickStageClear.Clear();
        QuickStageClear = null;
        GetAllWeapon = null;
        GetAllArmor = null;
        GetAllGloves = null;
        GetAllDecoration = null;
        AllStageClear = null;
        AllAchievementGet = null;
    }

    public void Load()
    {
        // Calls after a finished load do nothing.
        if (m_Loaded)
            return;
        
        string ArmorPath = "GameData/AchievementData";

        XmlLoader.Instance.load(ArmorPath, "AchievementData.xml", "UTF8");
        
        // The file is checked right after the load request. If it is not reported loaded, no
        // processing starts and IsLoaded stays false.
        if (XmlManager.isFileLoaded("AchievementData.xml"))
        {
            StartCoroutine(ProcessData());
        }
    }

    private void AddAchievementData(int reason, ref AchievementData data)
    {
        // Every row enters Data before the switch, so reasons without a case are reachable only by
        // ID.
        Data.Add(data.intID, data);
        switch ((EnableReason)reason)
        {
        case EnableReason.ALL_ACHIEVEMENT_GET:
            AllAchievementGet = data;
            break;
        case EnableReason.ALL_STAGE_CLEAR:
            AllStageClear = data;
            break;
        case EnableReason.CHECK_LEVEL:
            PlayerLevel.Add(data);
            break;
        case EnableReason.DEFEAT_MONSTER:
            DefeatMonster.Add(data);
            break;
        case EnableReason.GET_ALL_ARMOR:
            GetAllArmor = data;
            break;
        case EnableReason.GET_ALL_DECORATION:
            GetAllDecoration = data;
            break;
        case EnableReason.GET_ALL_GLOVES:
            GetAllGloves = data;
            break;
        case EnableReason.GET_ALL_WEAPON:
            GetAllWeapon = data;
            break;
        case EnableReason.HAVE_GOLD:
            HavingGold.Add(data);
            break;
        case EnableReason.QUICK_STAGE_CLEAR:
            QuickStageClear.Add(data);
            break;
        case EnableReason.SPECIAL_STAGE_CLEAR:
            SpecificStageClear.Add(data);
            break;
        case EnableReason.GET_ALL_PATCH_ARMOR:
            GetAllPatchArmor = data;
            break;
        case EnableReason.GET_ALL_PATCH_DECORATION:
            GetAllPatchDecoration = data;
            break;
        case EnableReason.GET_ALL_PATCH_GLOVES:
            GetAllPatchGloves = data;
            break;
        case EnableReason.GET_ALL_PATCH_WEAPON:
            GetAllPatchWeapon = data;
            break;
        case EnableReason.ALL_PATCH_ACHIEVEMENT_GET:
            AllPatchAchievementGet = data;
            break;
        case EnableReason.ALL_PATCH_STAGE_CLEAR:
            AllPatchStageClear = data;
            break;
        }
    }

    IEnumerator ProcessData()
    {    
        XmlNodeList rowList = XmlManager.findNodeList("AchievementData.xml", "Achievement");
        if (rowList.Count > 0)
        {	 
            // Counts parsed rows to yield a frame periodically. Rows 1 to 10 run in the first
            // frame; row 11 sets it to 11, resets it and yields, so row 11 is parsed next frame.
            // That frame then handles rows 11 to 21. Skipped rows are not counted.
            int timeToSleep = 0;
            foreach (XmlNode node in rowList)
	        {	
                // The ID is parsed here for the filter and again below for storage.
                if (!VersionControl.UseExpansionPack && int.Parse(node.SelectSingleNode("ID").InnerText) >= 11201) // 확장팩 체크
                    continue;
           
                timeToSleep++;
                if(timeToSleep > 10)
	            {
	                timeToSleep = 0;
	                yield return 0;
	            }

                AchievementData acData = new AchievementData();
                acData.intID = int.Parse(node.SelectSingleNode("ID").InnerText);
                acData.intTextID = int.Parse(node.SelectSingleNode("textID").InnerText);
                acData.intDesID = int.Parse(node.SelectSingleNode("desID").InnerText);
                // Only the first four characters are parsed: "1203a" gives 1203.
                acData.intIconID = int.Parse(node.SelectSingleNode("iconID").InnerText.Substring(0,4));
                acData.intReasonID = int.Parse(node.SelectSingleNode("reasonID").InnerText);
                acData.intReasonParam = int.Parse(node.SelectSingleNode("reasonParam1").InnerText);
                acData.intReasonParam2 = int.Parse(node.SelectSingleNode("reasonParam2").InnerText);
                acData.intRewardID = int.Parse(node.SelectSingleNode("rewardID").InnerText);
                acData.strRewardParam = int.Parse(node.SelectSingleNode("rewardParam").InnerText);
                acData.intRewardTextID = int.Parse(node.SelectSingleNode("rewardTextID").InnerText);

                AddAchievementData(acData.intReasonID, ref acData);               
            }
        }
        // Also reached when the file has no rows. The XML resource is removed afterwards, so
        // reloading requires another request.
        m_Loaded = true;
        XmlManager.removeResource("AchievementData.xml");
    }    
}
