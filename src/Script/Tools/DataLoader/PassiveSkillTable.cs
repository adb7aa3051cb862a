/*
 * Loads the passive skill table once from the XML text asset at GameData/PassiveSkill into the
 * static dictionary data, keyed by skillID. keyArray keeps a copy of the keys. Load goes through
 * XmlLoader and XmlManager, builds one PassiveSkill per row node, then drops the document from
 * XmlManager. Clear empties both collections, so the next Load reads the file again.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class PassiveSkillTable : DataLoader
{
	// 被動技能表
	public static Dictionary<int, PassiveSkill> data = new Dictionary<int, PassiveSkill>();
	public static int[] keyArray;
	private static bool loaded = false;

	public static bool IsLoaded
	{
		get { return loaded; }
	}

	public static PassiveSkill get_PassiveSkill(int skillID)
	{
		// Returns null for an unknown ID instead of throwing.
		if (data.ContainsKey(skillID)) return data[skillID];

		return null;
	}

	public override void Clear()
	{
		data.Clear();
		keyArray = null;

		loaded = false;
	}

	public override void Load()
	{
		if (!loaded)
		{
			string rootPath = "GameData/PassiveSkill";
			XmlLoader.Instance.load(rootPath, "PassiveSkill.xml", "UTF8");
			// XmlLoader only warns when the asset is missing. In that case data stays empty and
			// loaded stays false, so the next Load tries again.
			if (XmlManager.isFileLoaded("PassiveSkill.xml"))
			{
				ProcessData();
			}
		}
	}

	void ProcessData()
	{
		XmlNodeList rowList = XmlManager.findNodeList("PassiveSkill.xml", "b");
		// Every child element must exist and parse. A missing element makes SelectSingleNode
		// return null, and reading its InnerText throws. Bad number text makes Parse throw. Floats
		// are read with the invariant culture, so "1.5" means the same in every locale.
		foreach (XmlNode node in rowList)
		{
			PassiveSkill skill = new PassiveSkill();

			skill.skillID = int.Parse(node.SelectSingleNode("skillID").InnerText);
			skill.nameID = int.Parse(node.SelectSingleNode("nameID").InnerText);
			skill.discriptionID = int.Parse(node.SelectSingleNode("discriptionID").InnerText);
			// Only the first four characters count: "0123x" gives 123. A shorter text makes
			// Substring throw.
			skill.iconID = short.Parse(node.SelectSingleNode("iconID").InnerText.Substring(0, 4));
			skill.learnType = int.Parse(node.SelectSingleNode("learnType").InnerText);
			skill.learnLevel = int.Parse(node.SelectSingleNode("learnLevel").InnerText);
			skill.learnPrice = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("learnPrice").InnerText));
			skill.upgradePrice = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("upgradePrice").InnerText));
			skill.upgradable = int.Parse(node.SelectSingleNode("upgradable").InnerText);
			skill.upgradeID = int.Parse(node.SelectSingleNode("upgradeID").InnerText);
			skill.iconLevelNum = byte.Parse(node.SelectSingleNode("iconLevelNum").InnerText);

			skill.HPPercent = float.Parse(node.SelectSingleNode("HPPercent").InnerText, CultureInfo.InvariantCulture);
			skill.ATKPercent = float.Parse(node.SelectSingleNode("ATKPercent").InnerText, CultureInfo.InvariantCulture);
			skill.DEFPercent = float.Parse(node.SelectSingleNode("DEFPercent").InnerText, CultureInfo.InvariantCulture);
			skill.addMaxHp = float.Parse(node.SelectSingleNode("addMaxHp").InnerText, CultureInfo.InvariantCulture);
			skill.addATK = DataLoader.Encrypt(float.Parse(node.SelectSingleNode("addATK").InnerText, CultureInfo.InvariantCulture));
			skill.addDEF = DataLoader.Encrypt(float.Parse(node.SelectSingleNode("addDEF").InnerText, CultureInfo.InvariantCulture));
			skill.ATKRange = float.Parse(node.SelectSingleNode("ATKRange").InnerText, CultureInfo.InvariantCulture);
			skill.addAPD = float.Parse(node.SelectSingleNode("addAPD").InnerText, CultureInfo.InvariantCulture);
			skill.addMOV = float.Parse(node.SelectSingleNode("addMOV").InnerText, CultureInfo.InvariantCulture);
			skill.addCrit = float.Parse(node.SelectSingleNode("addCrit").InnerText, CultureInfo.InvariantCulture);
			skill.addCritD = float.Parse(node.SelectSingleNode("addCritD").InnerText, CultureInfo.InvariantCulture);
			skill.addREG = float.Parse(node.SelectSingleNode("addREG").InnerText, CultureInfo.InvariantCulture);
			skill.addPOW = float.Parse(node.SelectSingleNode("addPOW").InnerText, CultureInfo.InvariantCulture);
			skill.addWGT = float.Parse(node.SelectSingleNode("addWGT").InnerText, CultureInfo.InvariantCulture);
			skill.addDrainBloodWhenNormalAttack = float.Parse(node.SelectSingleNode("addDrainBloodWhenNormalAttack").InnerText, CultureInfo.InvariantCulture);
			skill.addSkillReloadTime = float.Parse(node.SelectSingleNode("addSkillReloadTime").InnerText, CultureInfo.InvariantCulture);
			skill.plusInfoIDs = ParseList(node.SelectSingleNode("plusInfoIDs").InnerText);
			skill.skillCoolDownTarget = ParseList(node.SelectSingleNode("skillCoolDownTarget").InnerText);

			// A second row with the same skillID makes Add throw. loaded then stays false, and the
			// earlier rows stay in data.
			data.Add(skill.skillID, skill);
		}
		// keyArray gets the keys in the dictionary's enumeration order.
		keyArray = new int[data.Keys.Count];
		data.Keys.CopyTo(keyArray, 0);
		loaded = true;
		XmlManager.removeResource("PassiveSkill.xml");
	}

	static int[] ParseList(string text)
	{
		// Parses comma-separated integers: "3,5" gives {3, 5}. An empty field splits into one
		// empty piece, which int.Parse rejects, so each list needs at least one number.
		string[] tempStringArray = text.Split(',');
		int[] values = new int[tempStringArray.Length];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = int.Parse(tempStringArray[i]);
		}
		return values;
	}
}
