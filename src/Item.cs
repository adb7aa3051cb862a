/*
 * Declares the ItemType enum that Equipment.ItemType returns, and two table loaders that follow
 * the same steps as EquipmentTable. Each requests its XML file, parses the "b" rows if XmlManager
 * reports the file loaded, and fills a static dictionary and keyArray. It then sets loaded and
 * removes the XML resource. MonsterAITable parses AI.xml in one synchronous pass keyed by AI_ID.
 * ActiveSkillTable parses ActiveSkill.xml either through Load, which spreads the rows over frames
 * in a coroutine, or through LoadStatic, which parses them in one call. Both paths write the same
 * static data, keyArray and loaded flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class ItemTable
{
	/// <summary>
	/// Values are numbered in declaration order: Equip 0, Props 1, ActiveSkill 2, PassiveSkill 3,
	/// Mix 4, Nothing 5.
	/// </summary>
	public enum ItemType
	{
		Equip = 0, Props,ActiveSkill, PassiveSkill, Mix, Nothing
	}
}

public class MonsterAITable : DataLoader
{
	/// <summary>
	/// Null until ProcessData copies the dictionary keys into it, and Clear sets it back to null.
	/// </summary>
	public static int[] keyArray;
	private static bool loaded = false;
	
	public static bool IsLoaded
	{
		get{ return loaded;}
	}

	// Monster AI 表
	public static Dictionary<int, MonsterAI> data = new Dictionary<int, MonsterAI>();
	/// <summary>
	/// Returns the shared MonsterAI for id, or logs with Debug.Log and returns null when the ID is
	/// absent.
	/// </summary>
	public static MonsterAI get_MonsterAI(int id)
	{
		if(data.ContainsKey(id)) return data[id];

		Debug.Log ("MonsterAI id "+id+" not found.");
		return null;
	}

	
    /// <summary>
    /// Resets loaded so the next Load call reads AI.xml again.
    /// </summary>
    public override void Clear()
	{
		data.Clear();
		keyArray = null;

		loaded = false;
	}
	
    /// <summary>
    /// If XmlManager does not report AI.xml as loaded, nothing is parsed and loaded stays false, so
    /// a later Load call tries again.
    /// </summary>
    public override void Load()
	{	
		if(!loaded)
		{
            string rootPath = "GameData/AI";
            XmlLoader.Instance.load(rootPath, "AI.xml", "UTF8");
            if (XmlManager.isFileLoaded("AI.xml"))
            {
                ProcessData();
            }
		}
	}

    /// <summary>
    /// Runs in a single pass with no yields, so the table is complete, and loaded is true, as soon
    /// as Load returns.
    /// </summary>
    void ProcessData()
	{
        XmlNodeList rowList = XmlManager.findNodeList("AI.xml", "b");
		if (rowList.Count > 0)
		{
			// The AI_ID column is used only as the dictionary key and is not assigned to any
			// MonsterAI field here.
			int key = 0;
			foreach (XmlNode node in rowList)
			{
				MonsterAI monsterAI = new MonsterAI ();
				key = int.Parse(node.SelectSingleNode ("AI_ID").InnerText);
				monsterAI.SelectDistance = int.Parse (node.SelectSingleNode ("SelectDistance").InnerText);
				monsterAI.EscapeCondition = int.Parse (node.SelectSingleNode ("EscapeCondition").InnerText);
				// InvariantCulture makes "0.5" parse the same way on any device culture, including
				// cultures that use a comma as the decimal separator.
				monsterAI.EscapeTime = float.Parse (node.SelectSingleNode ("EscapeTime").InnerText, CultureInfo.InvariantCulture);
				monsterAI.EscapeHP = float.Parse (node.SelectSingleNode ("EscapeHP").InnerText, CultureInfo.InvariantCulture);
				monsterAI.EscapeTeamOrder = int.Parse (node.SelectSingleNode ("EscapeTeamOrder").InnerText);
				monsterAI.AIChangeHP = float.Parse (node.SelectSingleNode ("AIChangeHP").InnerText, CultureInfo.InvariantCulture);
				monsterAI.AIChangeID = int.Parse (node.SelectSingleNode ("AIChangeID").InnerText);
				monsterAI.SiegeTeamOrder = int.Parse (node.SelectSingleNode ("SiegeTeamOrder").InnerText);
				monsterAI.ShowLVUpAniPercent = float.Parse (node.SelectSingleNode ("ShowLVUpAniPercent").InnerText, CultureInfo.InvariantCulture);
				monsterAI.SelectTargetEnemy = int.Parse (node.SelectSingleNode ("SelectTargetEnemy").InnerText);
				monsterAI.SelectTargetPercent = float.Parse (node.SelectSingleNode ("SelectTargetPercent").InnerText, CultureInfo.InvariantCulture);
				monsterAI.SelectRandomPercent = float.Parse (node.SelectSingleNode ("SelectRandomPercent").InnerText, CultureInfo.InvariantCulture);
				monsterAI.HateByKnight = float.Parse (node.SelectSingleNode ("HateByKnight").InnerText, CultureInfo.InvariantCulture);
				monsterAI.HateByPaladin = float.Parse (node.SelectSingleNode ("HateByPaladin").InnerText, CultureInfo.InvariantCulture);
				monsterAI.HateByMelee = float.Parse (node.SelectSingleNode ("HateByMelee").InnerText, CultureInfo.InvariantCulture);
				monsterAI.HateByRange = float.Parse (node.SelectSingleNode ("HateByRange").InnerText, CultureInfo.InvariantCulture);
				monsterAI.HateReducesByS = float.Parse (node.SelectSingleNode ("HateReducesByS").InnerText, CultureInfo.InvariantCulture);
				monsterAI.AutoSearchByTime = float.Parse (node.SelectSingleNode ("AutoSearchByTime").InnerText, CultureInfo.InvariantCulture);
				monsterAI.AutoSearchSpeedUp = float.Parse (node.SelectSingleNode ("AutoSearchSpeedUp").InnerText, CultureInfo.InvariantCulture);
				monsterAI.AutoSearchResTime = float.Parse (node.SelectSingleNode ("AutoSearchResTime").InnerText, CultureInfo.InvariantCulture);
				monsterAI.RageLoudResist = float.Parse (node.SelectSingleNode ("RageLoudResist").InnerText, CultureInfo.InvariantCulture);
				monsterAI.HPSkill1ID = int.Parse (node.SelectSingleNode ("HPSkill1ID").InnerText);
				monsterAI.HPSkill1Percent = float.Parse (node.SelectSingleNode ("HPSkill1Percent").InnerText, CultureInfo.InvariantCulture);
				monsterAI.HPSkill2ID = int.Parse (node.SelectSingleNode ("HPSkill2ID").InnerText);
				monsterAI.HPSkill2Percent = float.Parse (node.SelectSingleNode ("HPSkill2Percent").InnerText, CultureInfo.InvariantCulture);
				monsterAI.RandomSkill1ID = int.Parse (node.SelectSingleNode ("RandomSkill1ID").InnerText);
				monsterAI.RandomSkill1Percent = float.Parse (node.SelectSingleNode ("RandomSkill1Percent").InnerText, CultureInfo.InvariantCulture);
				monsterAI.RandomSkill1CD = float.Parse (node.SelectSingleNode ("RandomSkill1CD").InnerText, CultureInfo.InvariantCulture);
				monsterAI.RandomSkill2ID = int.Parse (node.SelectSingleNode ("RandomSkill2ID").InnerText);
				monsterAI.RandomSkill2Percent = float.Parse (node.SelectSingleNode ("RandomSkill2Percent").InnerText, CultureInfo.InvariantCulture);
				monsterAI.RandomSkill2CD = float.Parse (node.SelectSingleNode ("RandomSkill2CD").InnerText, CultureInfo.InvariantCulture);
				
				// Add throws on a repeated AI_ID. The exception leaves Load, loaded stays false,
				// and the rows added before it stay in data.
				data.Add (key, monsterAI);
			}
		}
		// Runs even for an empty table, leaving keyArray as an empty array.
		keyArray = new int[data.Keys.Count];
		data.Keys.CopyTo(keyArray, 0);
		loaded = true;
        // Removed only after every row is read, since rowList comes from this resource.
        XmlManager.removeResource("AI.xml");

	}
}

public class ActiveSkillTable : DataLoader
{
	// 技能表
	public static Dictionary<int, ActiveSkill> data = new Dictionary<int, ActiveSkill>();
	/// <summary>
	/// Filled from the dictionary keys at the end of either parse path, and cleared to null by
	/// Clear.
	/// </summary>
	public static int[] keyArray;
    private static bool loaded = false;

    public static bool IsLoaded
    {
        get { return loaded; }
    }
	/// <summary>
	/// Unlike the other lookups, a missing skillID returns null without logging.
	/// </summary>
	public static ActiveSkill get_ActiveSkill(int skillID)
	{
		if(data.ContainsKey(skillID))   return data[skillID];
	
		return null;
	}
	
	/// <summary>
	/// Resets loaded so either Load or LoadStatic parses the file again.
	/// </summary>
	public override void Clear()
	{
		data.Clear();
		keyArray = null;
		
		loaded = false;
	}
	
	/// <summary>
	/// Asynchronous path: loaded becomes true only when the coroutine reaches its end, frames after
	/// this call returns.
	/// </summary>
	public override void Load()
	{	
		if(!loaded)
		{
            string rootPath = "GameData/ActiveSkill";
            XmlLoader.Instance.load(rootPath, "ActiveSkill.xml", "UTF8");
            if (XmlManager.isFileLoaded("ActiveSkill.xml"))
            {
                // StartCoroutine runs ProcessData up to its first yield right away and resumes it
                // on later frames.
                StartCoroutine(ProcessData());
            }
		}
	}

    IEnumerator ProcessData()
	{
        XmlNodeList rowList = XmlManager.findNodeList("ActiveSkill.xml", "b");
		if (rowList.Count > 0)
		{
			// Same pacing as EquipmentTable: the first frame parses rows 1 to 10, then each frame
			// parses 11 rows, because the counter resets when it reaches 11.
			int timesToSleep = 0;

			string[] tempStringArray = null;
			foreach (XmlNode node in rowList)
			{
				timesToSleep++;
				if(timesToSleep > 10)
				{
					timesToSleep = 0;
					yield return 0;
				}

				ActiveSkill skill = new ActiveSkill();

				skill.skillID = int.Parse(node.SelectSingleNode("skillID").InnerText);
				skill.nameID = int.Parse(node.SelectSingleNode("nameID").InnerText);
				skill.discriptionID = int.Parse(node.SelectSingleNode("discriptionID").InnerText);
				// effectID is kept as the raw cell text and is not parsed into a number.
				skill.effectID = node.SelectSingleNode("effectID").InnerText;
                // Only the first four characters are parsed, so "123456" gives 1234. Text shorter
                // than four characters makes Substring throw.
                skill.iconID = short.Parse(node.SelectSingleNode("iconID").InnerText.Substring(0,4));//尾数决定显示样式
				skill.learnType = int.Parse(node.SelectSingleNode("learnType").InnerText);
				skill.upgradable = int.Parse(node.SelectSingleNode("upgradable").InnerText);
				skill.upgradeID = int.Parse(node.SelectSingleNode("upgradeID").InnerText);
                // byte.Parse accepts only 0 to 255; a larger value throws an OverflowException and
                // stops the coroutine.
                skill.iconLevelNum = byte.Parse(node.SelectSingleNode("iconLevelNum").InnerText);//用于索引专门的等级文件夹贴图
				skill.reloadTime = float.Parse(node.SelectSingleNode("reloadTime").InnerText, CultureInfo.InvariantCulture);
				skill.atkPercent = float.Parse(node.SelectSingleNode("atkPercent").InnerText, CultureInfo.InvariantCulture);
				skill.powPercent = float.Parse(node.SelectSingleNode("powPercent").InnerText, CultureInfo.InvariantCulture);
				skill.moveSpeed = float.Parse(node.SelectSingleNode("moveSpeed").InnerText, CultureInfo.InvariantCulture);
				skill.duringTime = float.Parse(node.SelectSingleNode("duringTime").InnerText, CultureInfo.InvariantCulture);

				skill.ourDRPercent = float.Parse(node.SelectSingleNode("ourDRPercent").InnerText, CultureInfo.InvariantCulture);
				skill.ourATKPercent = float.Parse(node.SelectSingleNode("ourATKPercent").InnerText, CultureInfo.InvariantCulture);
				skill.ourDEFPercent = float.Parse(node.SelectSingleNode("ourDEFPercent").InnerText, CultureInfo.InvariantCulture);
				skill.ourMOVPercent = float.Parse(node.SelectSingleNode("ourMOVPercent").InnerText, CultureInfo.InvariantCulture);
				skill.ourCritPercent = float.Parse(node.SelectSingleNode("ourCritPercent").InnerText, CultureInfo.InvariantCulture);
				skill.ourCritDPercent = float.Parse(node.SelectSingleNode("ourCritDPercent").InnerText, CultureInfo.InvariantCulture);
				skill.ourAPDPercent = float.Parse(node.SelectSingleNode("ourAPDPercent").InnerText, CultureInfo.InvariantCulture);
				skill.ourDISPercent = float.Parse(node.SelectSingleNode("ourDISPercent").InnerText, CultureInfo.InvariantCulture);
				skill.tarDRPercent = float.Parse(node.SelectSingleNode("tarDRPercent").InnerText, CultureInfo.InvariantCulture);
				skill.tarATKPercent = float.Parse(node.SelectSingleNode("tarATKPercent").InnerText, CultureInfo.InvariantCulture);
				skill.tarDEFPercent = float.Parse(node.SelectSingleNode("tarDEFPercent").InnerText, CultureInfo.InvariantCulture);
				skill.tarMOVPercent = float.Parse(node.SelectSingleNode("tarMOVPercent").InnerText, CultureInfo.InvariantCulture);

				skill.learnLevel = int.Parse(node.SelectSingleNode("learnLevel").InnerText);
				// Both prices are stored as DataLoader.Encrypt output, so readers have to pass
				// them through DataLoader.Decrypt.
				skill.learnPrice = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("learnPrice").InnerText));
				skill.upgradePrice = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("upgradePrice").InnerText));
				// An empty plusInfoIDs cell splits into one empty string and makes int.Parse
				// throw.
				tempStringArray = node.SelectSingleNode("plusInfoIDs").InnerText.Split(',');
				skill.plusInfoIDs = new int[tempStringArray.Length];
					for(int i=0; i<skill.plusInfoIDs.Length; i++)
					{
						skill.plusInfoIDs[i] = int.Parse(tempStringArray[i]);
					}

				// A repeated skillID throws here and ends the coroutine, so loaded is never set
				// and keyArray is not rebuilt.
				data.Add(skill.skillID, skill);
			}
		}
		// Runs after all rows, so keyArray matches the complete dictionary whenever loaded is
		// true.
		keyArray = new int[data.Keys.Count];
		data.Keys.CopyTo(keyArray, 0);
		loaded = true;
        XmlManager.removeResource("ActiveSkill.xml");
    }

    /// <summary>
    /// Synchronous counterpart of Load: if the file is reported loaded, data, keyArray and loaded
    /// are all set before this returns.
    /// </summary>
    public void LoadStatic()
    {
        if (!loaded)
        {
            string rootPath = "GameData/ActiveSkill";
            XmlLoader.Instance.load(rootPath, "ActiveSkill.xml", "UTF8");
            if (XmlManager.isFileLoaded("ActiveSkill.xml"))
            {
                ProcessDataStatic();
            }
        }
    }

    /// <summary>
    /// Parses the same columns as ProcessData without yielding. A column added to one parser must
    /// be added to the other, or the two load paths build different ActiveSkill objects.
    /// </summary>
    void ProcessDataStatic()
    {
        XmlNodeList rowList = XmlManager.findNodeList("ActiveSkill.xml", "b");
        if (rowList.Count > 0)
        {
            string[] tempStringArray = null;
            foreach (XmlNode node in rowList)
            {


                ActiveSkill skill = new ActiveSkill();

                skill.skillID = int.Parse(node.SelectSingleNode("skillID").InnerText);
                skill.nameID = int.Parse(node.SelectSingleNode("nameID").InnerText);
                skill.discriptionID = int.Parse(node.SelectSingleNode("discriptionID").InnerText);
                skill.effectID = node.SelectSingleNode("effectID").InnerText;
                skill.iconID = short.Parse(node.SelectSingleNode("iconID").InnerText.Substring(0, 4));//尾数决定显示样式
                skill.learnType = int.Parse(node.SelectSingleNode("learnType").InnerText);
                skill.upgradable = int.Parse(node.SelectSingleNode("upgradable").InnerText);
                skill.upgradeID = int.Parse(node.SelectSingleNode("upgradeID").InnerText);
                skill.iconLevelNum = byte.Parse(node.SelectSingleNode("iconLevelNum").InnerText);//用于索引专门的等级文件夹贴图
                skill.reloadTime = float.Parse(node.SelectSingleNode("reloadTime").InnerText, CultureInfo.InvariantCulture);
                skill.atkPercent = float.Parse(node.SelectSingleNode("atkPercent").InnerText, CultureInfo.InvariantCulture);
                skill.powPercent = float.Parse(node.SelectSingleNode("powPercent").InnerText, CultureInfo.InvariantCulture);
                skill.moveSpeed = float.Parse(node.SelectSingleNode("moveSpeed").InnerText, CultureInfo.InvariantCulture);
                skill.duringTime = float.Parse(node.SelectSingleNode("duringTime").InnerText, CultureInfo.InvariantCulture);

                skill.ourDRPercent = float.Parse(node.SelectSingleNode("ourDRPercent").InnerText, CultureInfo.InvariantCulture);
                skill.ourATKPercent = float.Parse(node.SelectSingleNode("ourATKPercent").InnerText, CultureInfo.InvariantCulture);
                skill.ourDEFPercent = float.Parse(node.SelectSingleNode("ourDEFPercent").InnerText, CultureInfo.InvariantCulture);
                skill.ourMOVPercent = float.Parse(node.SelectSingleNode("ourMOVPercent").InnerText, CultureInfo.InvariantCulture);
                skill.ourCritPercent = float.Parse(node.SelectSingleNode("ourCritPercent").InnerText, CultureInfo.InvariantCulture);
                skill.ourCritDPercent = float.Parse(node.SelectSingleNode("ourCritDPercent").InnerText, CultureInfo.InvariantCulture);
                skill.ourAPDPercent = float.Parse(node.SelectSingleNode("ourAPDPercent").InnerText, CultureInfo.InvariantCulture);
                skill.ourDISPercent = float.Parse(node.SelectSingleNode("ourDISPercent").InnerText, CultureInfo.InvariantCulture);
                skill.tarDRPercent = float.Parse(node.SelectSingleNode("tarDRPercent").InnerText, CultureInfo.InvariantCulture);
                skill.tarATKPercent = float.Parse(node.SelectSingleNode("tarATKPercent").InnerText, CultureInfo.InvariantCulture);
                skill.tarDEFPercent = float.Parse(node.SelectSingleNode("tarDEFPercent").InnerText, CultureInfo.InvariantCulture);
                skill.tarMOVPercent = float.Parse(node.SelectSingleNode("tarMOVPercent").InnerText, CultureInfo.InvariantCulture);

                skill.learnLevel = int.Parse(node.SelectSingleNode("learnLevel").InnerText);
                skill.learnPrice = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("learnPrice").InnerText));
                skill.upgradePrice = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("upgradePrice").InnerText));
                tempStringArray = node.SelectSingleNode("plusInfoIDs").InnerText.Split(',');
                skill.plusInfoIDs = new int[tempStringArray.Length];
                for (int i = 0; i < skill.plusInfoIDs.Length; i++)
                {
                    skill.plusInfoIDs[i] = int.Parse(tempStringArray[i]);
                }

                // As in the coroutine path, a repeated skillID throws here. The exception leaves
                // LoadStatic with loaded still false and earlier rows still in data.
                data.Add(skill.skillID, skill);
            }
        }
        // Built after every row is parsed, so the keys match data once loaded is set. Removing the
        // XML right after means a later load has to request the file again.
        keyArray = new int[data.Keys.Count];
        data.Keys.CopyTo(keyArray, 0);
        loaded = true;
        XmlManager.removeResource("ActiveSkill.xml");
    }
}
