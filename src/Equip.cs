/*
 * Builds a static lookup of equipment definitions from the Equip.xml table under GameData/Equip.
 * Load asks XmlLoader for the file and, once XmlManager reports it loaded, starts the ProcessData
 * coroutine. ProcessData parses each "b" row into an Equipment and adds it to data by keyID. It
 * sorts rows with plusNum 0 into eight key arrays by keyID / 100000, then fills keyArray, sets
 * loaded and releases the XML resource. Callers read entries through get_Equip and KeyArray after
 * IsLoaded or Loaded turns true, and Clear resets all shared static state so Load parses again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class EquipmentTable : DataLoader
{
	/// <summary>
	/// Static, so every EquipmentTable instance shares one table. ProcessData fills it with Add, so
	/// a keyID repeated in the XML throws and ends the coroutine before loaded is set.
	/// </summary>
	public static Dictionary<int, Equipment> data = new Dictionary<int, Equipment>();
    /// <summary>
    /// Copy of data's keys taken after parsing; read it through KeyArray, which substitutes a
    /// placeholder while this is null.
    /// </summary>
    private static int[] keyArray = null;
	
	/// <summary>
	/// Each array holds the keyIDs of rows whose plusNum is 0, grouped by keyID / 100000 in the
	/// order of the ProcessData switch (0 through 7). They stay null until ProcessData reaches its
	/// end, and Clear sets them back to null.
	/// </summary>
	public static int[] 
		weaponKeys= null, armorKeys= null, glovesKeys= null, decorationKeys = null,
		patchweaponKeys = null, patcharmorKeys = null, patchglovesKeys = null, patchdecorationKeys = null;
	
	
	/// <summary>
	/// Set only on the last steps of ProcessData, so it stays false during every frame the
	/// coroutine spends yielding.
	/// </summary>
	private static bool loaded = false;
    public static bool Loaded
    {
        get { return loaded; }
    }

    public static bool IsLoaded
    {
        get { return loaded; }
    }
	
	/// <summary>
	/// Returns the shared Equipment instance for itemID, or logs a warning and returns null when
	/// the ID is absent.
	/// </summary>
	public static Equipment get_Equip(int itemID) //外部通过getter调用
	{		
		if(data == null){Debug.LogWarning("data == null when Get_Item()" ); return null;}
		if(data.ContainsKey(itemID)) return data[itemID];
		Debug.LogWarning("itemID "+itemID+" not found.");
		return null;
	}

    public static int[] KeyArray
    {
        get
        {
            // Before parsing finishes this returns new int[1], a one-element array holding 0,
            // rather than null, so a caller that loops over it sees one key 0.
            if (keyArray == null)
            {
                Debug.LogWarning("keyArray == null");
                return new int[1];
            }

            return keyArray;
        }
    }

	/// <summary>
	/// Clearing loaded is what lets the next Load call parse Equip.xml again instead of returning
	/// at its guard.
	/// </summary>
	public override void Clear()
	{
		data.Clear();
        keyArray = null;
		loaded = false;
		weaponKeys = weaponKeys =	armorKeys =	glovesKeys =	decorationKeys = 
					patchweaponKeys = patcharmorKeys = patchglovesKeys = patchdecorationKeys = null;
	}
	
	public override void Load()
	{
		// A second call after a finished load returns at once and keeps the existing data.
		if(loaded) return;
        string rootPath = "GameData/Equip";
        XmlLoader.Instance.load(rootPath, "Equip.xml", "UTF8");
        if (XmlManager.isFileLoaded("Equip.xml"))
        {
            // StartCoroutine runs ProcessData up to its first yield at once, and the remaining
            // rows are parsed in later frames.
            StartCoroutine(ProcessData());
        }
        // ProcessData copies the keys again when it ends, so the complete key list is only in
        // keyArray once loaded is true.
        keyArray = new int[data.Keys.Count];
        data.Keys.CopyTo(keyArray, 0);
    }

    IEnumerator ProcessData()
	{
		XmlNodeList rowList = XmlManager.findNodeList("Equip.xml", "b");
		if (rowList.Count > 0)
		{
			List<int> weaponIDList = new List<int>(), 
				armorIDList = new List<int>(), 
				glovesIDList = new List<int>(), 
				decorationIDList = new List<int>(),
				patchweaponIDList = new List<int>(), 
				patcharmorIDList = new List<int>(), 
				patchglovesIDList = new List<int>(), 
				patchdecorationIDList = new List<int>();

			// Counts rows to spread parsing over frames. The counter reaches 11 on row 11, resets
			// and yields, so the first frame parses rows 1 to 10. After that each frame parses 11
			// rows, for example rows 11 to 21.
			int timeToSleep = 0;
			string[] tempStringArray = null;
			foreach (XmlNode node in rowList)
			{
				timeToSleep++;
				if(timeToSleep > 10)
				{
					timeToSleep = 0;
					yield return 0;
				}

				Equipment equipment = new Equipment();

				equipment.keyID = int.Parse(node.SelectSingleNode("keyID").InnerText);
				equipment.nameID = int.Parse(node.SelectSingleNode("nameID").InnerText);
				equipment.depictionID = int.Parse(node.SelectSingleNode("depictionID").InnerText);
				// Only the first four characters are parsed, so "123456" gives 1234. Text shorter
				// than four characters makes Substring throw.
				equipment.iconID = short.Parse(node.SelectSingleNode("iconID").InnerText.Substring(0,4));//尾数决定显示样式
				equipment.modelID = int.Parse(node.SelectSingleNode("modelID").InnerText);
				equipment.objectWorth = int.Parse(node.SelectSingleNode("objectWorth").InnerText);
				equipment.objectLevel = int.Parse(node.SelectSingleNode("objectLevel").InnerText);
				// Only the exact text "1" enables enhancement; "true", " 1" or any other value
				// gives false.
				equipment.enablePlus = node.SelectSingleNode("enablePlus").InnerText == "1"? true : false;
				equipment.plusOKID = int.Parse(node.SelectSingleNode("plusOKID").InnerText);
				equipment.plusNum =  byte.Parse(node.SelectSingleNode("plusNum").InnerText);
				equipment.teamLimit = int.Parse(node.SelectSingleNode("teamLimit").InnerText);
				
				// Split gives one entry per comma-separated value, so "101,102" yields {101, 102}.
				// An empty cell gives one empty string, which makes int.Parse throw a
				// FormatException.
				tempStringArray = node.SelectSingleNode("chapterLimitID").InnerText.Split(',');
				equipment.chapterLimitID = new int[tempStringArray.Length];
				for(int i=0; i<equipment.chapterLimitID.Length; i++)
				{
					equipment.chapterLimitID[i] = int.Parse(tempStringArray[i]);
				}
				
				tempStringArray = node.SelectSingleNode("achieveCollectID").InnerText.Split(',');
				equipment.achieveCollectID = new int[tempStringArray.Length];
				for(int i=0; i<equipment.achieveCollectID.Length; i++)
				{
					equipment.achieveCollectID[i] = int.Parse(tempStringArray[i]);
				}
				
				//分类
				if(equipment.PlusNum == 0)
				{
					// The hundred-thousands digit picks the list, for example 312345 / 100000 = 3
					// goes to decorationIDList. KeyIDs of 800000 or more match no case and are
					// left out of every category array.
					switch(equipment.keyID / 100000)
					{
					case 0:
						weaponIDList.Add(equipment.keyID);
						break;
					case 1:
						armorIDList.Add(equipment.keyID);
						break;
					case 2:
						glovesIDList.Add(equipment.keyID);
						break;
					case 3:
						decorationIDList.Add(equipment.keyID);
						break;
					case 4:
						patchweaponIDList.Add(equipment.keyID);
						break;
					case 5:
						patcharmorIDList.Add(equipment.keyID);
						break;
					case 6:
						patchglovesIDList.Add(equipment.keyID);
						break;
					case 7:
						patchdecorationIDList.Add(equipment.keyID);
						break;
					}
				}
				
				equipment.typeID = int.Parse(node.SelectSingleNode("typeID").InnerText);
				tempStringArray = node.SelectSingleNode("careerLimit").InnerText.Split(',');
				equipment.careerLimit = new int[tempStringArray.Length];
				for(int i=0; i<equipment.careerLimit.Length; i++)
				{
					equipment.careerLimit[i] = int.Parse(tempStringArray[i]);
				}
				
				// Slot order here fixes the meaning of each index that the Equipment getters read:
				// 0 attack speed, 1 move speed, 2 crit, 3 money, 4 EXP, 5 HP, 6 ATK, 7 DEF, 8 time
				// span.
				equipment.addProperties = new float[9];
				equipment.addProperties[0] = float.Parse(node.SelectSingleNode("addAttackSpeed").InnerText, CultureInfo.InvariantCulture);
				equipment.addProperties[1] = float.Parse(node.SelectSingleNode("addMoveSpeed").InnerText, CultureInfo.InvariantCulture);
				equipment.addProperties[2] = float.Parse(node.SelectSingleNode("addCrit").InnerText, CultureInfo.InvariantCulture);
				equipment.addProperties[3] = float.Parse(node.SelectSingleNode("addMoney").InnerText, CultureInfo.InvariantCulture);
				equipment.addProperties[4] = float.Parse(node.SelectSingleNode("addEXP").InnerText, CultureInfo.InvariantCulture);
				equipment.addProperties[5] = float.Parse(node.SelectSingleNode("addPCsHp").InnerText, CultureInfo.InvariantCulture);
				equipment.addProperties[6] = float.Parse(node.SelectSingleNode("addPCsAtk").InnerText, CultureInfo.InvariantCulture);
				equipment.addProperties[7] = float.Parse(node.SelectSingleNode("addPCsDef").InnerText, CultureInfo.InvariantCulture);
				equipment.addProperties[8] = float.Parse(node.SelectSingleNode("timeSpan").InnerText, CultureInfo.InvariantCulture);

				// These five values and equipLevel are stored as DataLoader.Encrypt output, and
				// the matching Equipment getters pass them through DataLoader.Decrypt.
				equipment.plusPrice = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("plusPrice").InnerText));
				equipment.buyPrice = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("buyPrice").InnerText));
				equipment.sellPrice = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("sellPrice").InnerText));
				equipment.addAttack = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("addAttack").InnerText));
				equipment.addProtect = DataLoader.Encrypt(int.Parse(node.SelectSingleNode("addProtect").InnerText));

				tempStringArray = node.SelectSingleNode("plusInfoIDs").InnerText.Split(',');
				equipment.plusInfoIDs = new int[tempStringArray.Length];
				for(int i=0; i<equipment.plusInfoIDs.Length; i++)
				{
					equipment.plusInfoIDs[i] = int.Parse(tempStringArray[i]);
				}
				equipment.equipLevel =  DataLoader.Encrypt(int.Parse(node.SelectSingleNode("equipLevel").InnerText));

				// Added last, so a row that fails to parse at any earlier field is never put into
				// data.
				data.Add(equipment.keyID, equipment);
			}
			// The arrays are published only after all rows are read, so they stay null while the
			// coroutine is still yielding.
			weaponKeys = weaponIDList.ToArray();
			armorKeys = armorIDList.ToArray();
			glovesKeys = glovesIDList.ToArray();
			decorationKeys = decorationIDList.ToArray();
			patchweaponKeys = patchweaponIDList.ToArray();
			patcharmorKeys = patcharmorIDList.ToArray();
			patchglovesKeys = patchglovesIDList.ToArray();
			patchdecorationKeys = patchdecorationIDList.ToArray();
			
			weaponIDList.Clear(); weaponIDList = null;
			armorIDList.Clear(); armorIDList = null;
			glovesIDList.Clear(); glovesIDList = null;
			decorationIDList.Clear(); decorationIDList = null;

		}
		// Runs even when the table has no rows, leaving an empty keyArray while the category
		// arrays stay null.
		keyArray = new int[data.Keys.Count];
		data.Keys.CopyTo(keyArray, 0);
		loaded = true;
        // The XML is released only after every row has been parsed, because the node list read
        // above comes from this resource.
        XmlManager.removeResource("Equip.xml");
	}
}
