/*
 * Loads character rows from Character.xml into a shared static dictionary of GoodGuy keyed by
 * chaId, and serves lookups by id. Load does all the work inline: it asks XmlLoader for the file,
 * and only when XmlManager reports it loaded does it parse every "b" row. It then adds each row to
 * the dictionary, copies the keys into keyArray, sets the loaded flag and calls removeResource.
 * All state is static, so every instance shares one table, and Clear is the only way to make Load
 * parse the file again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

using DragonTamerII_GameDefine;

public class GoodGuyTable : DataLoader
{
    /// <summary>
    /// Guards Load. Once this is true, further Load calls do nothing until Clear resets it.
    /// </summary>
    private static bool loaded = false;
    public static Dictionary<int, GoodGuy> data = new Dictionary<int, GoodGuy>();
	/// <summary>
	/// Snapshot of the dictionary keys taken after parsing. It is null before a successful load and
	/// after Clear.
	/// </summary>
	public static int[] keyArray;

    public static bool IsLoaded
    {
        get
        {
            return loaded;
        }
    }

    /// <summary>
    /// Logs and returns null when the id is absent, which is every id until Load has succeeded, so
    /// callers must handle null.
    /// </summary>
    public static GoodGuy get_GoodGuy(int chaId)
    {
        if (data != null && data.ContainsKey(chaId))
            return data[chaId];
        else
        {
            Debug.Log("chaId " + chaId + " not found.");
            return null;
        }
    }
	
    /// <summary>
    /// Resets the shared table so the next Load rereads Character.xml.
    /// </summary>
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
            string xmlPath = "GameData/Character";
            XmlLoader.Instance.load(xmlPath, "Character.xml", "UTF8");

		    // When the file is not reported loaded, nothing changes and loaded stays false, so the
		    // next Load call retries.
		    if(XmlManager.isFileLoaded("Character.xml"))
		    {		
			    XmlNodeList rowList = XmlManager.findNodeList("Character.xml", "b");
			    // An empty row list still leads to an empty keyArray and to loaded being set
			    // below.
			    if( rowList.Count > 0)
			    {	    
				    foreach(XmlNode node in rowList)
				    {   			
					    GoodGuy goodGuyData = new GoodGuy();

                        // Each child element read in this block is required. A missing one makes
                        // InnerText throw NullReferenceException, and non-numeric text makes Parse
                        // throw FormatException, which aborts the load with loaded still false.
                        goodGuyData.chaId = int.Parse(node.SelectSingleNode("chaId").InnerText);
						goodGuyData.nameID = int.Parse(node.SelectSingleNode("nameID").InnerText);
						goodGuyData.classID = int.Parse(node.SelectSingleNode("classID").InnerText);
                        // Float fields are parsed with the invariant culture, so the file must use
                        // '.' as the decimal separator whatever the device locale.
                        goodGuyData.autoAIRadius = float.Parse(node.SelectSingleNode("autoAIRadius").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.modelID = int.Parse(node.SelectSingleNode("modelID").InnerText);
						string iconText = node.SelectSingleNode("iconID").InnerText;
						// Only the first four characters become the icon id, e.g. "20015" gives
						// 2001. Shorter text leaves iconID unassigned instead of throwing.
						if(iconText.Length > 3)
							goodGuyData.iconID = int.Parse(iconText.Substring(0,4));
						goodGuyData.defaultWeaponID = int.Parse(node.SelectSingleNode("defaultWeaponID").InnerText);
						goodGuyData.defaultArmorID = int.Parse(node.SelectSingleNode("defaultArmorID").InnerText);
						goodGuyData.defaultGloveID = int.Parse(node.SelectSingleNode("defaultGloveID").InnerText);
						goodGuyData.chaHeight = float.Parse(node.SelectSingleNode("chaHeight").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.chaRadius = float.Parse(node.SelectSingleNode("chaRadius").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.chaColliderRadius = float.Parse(node.SelectSingleNode("chaColliderRadius").InnerText, CultureInfo.InvariantCulture);
                        goodGuyData.chaClickWidth = float.Parse(node.SelectSingleNode("chaClickWidth").InnerText, CultureInfo.InvariantCulture);
                        goodGuyData.chaClickDepth = float.Parse(node.SelectSingleNode("chaClickDepth").InnerText, CultureInfo.InvariantCulture);
                        goodGuyData.chaClickHeight = float.Parse(node.SelectSingleNode("chaClickHeight").InnerText, CultureInfo.InvariantCulture);
						// Class tiers come as fixed groups: one name id for the first tier, then
						// level, name and model ids for the second and the third. All seven
						// elements must be present.
						goodGuyData.firstClassNameID = int.Parse(node.SelectSingleNode("firstClassNameID").InnerText);
						goodGuyData.secondClassLevel = int.Parse(node.SelectSingleNode("secondClassLevel").InnerText);
						goodGuyData.secondClassNameID = int.Parse(node.SelectSingleNode("secondClassNameID").InnerText);
						goodGuyData.secondClassModelID = int.Parse(node.SelectSingleNode("secondClassModelID").InnerText);
						goodGuyData.thirdClassLevel = int.Parse(node.SelectSingleNode("thirdClassLevel").InnerText);
						goodGuyData.thirdClassNameID = int.Parse(node.SelectSingleNode("thirdClassNameID").InnerText);
						goodGuyData.thirdClassModelID = int.Parse(node.SelectSingleNode("thirdClassModelID").InnerText);        
						// The hire fields are parsed as integers, so fractional text here throws.
						goodGuyData.hireConditionID = int.Parse(node.SelectSingleNode("hireConditionID").InnerText);
						goodGuyData.hireConditionProperty = int.Parse(node.SelectSingleNode("hireConditionProperty").InnerText);
						goodGuyData.hireCash = int.Parse(node.SelectSingleNode("hireCash").InnerText);
						goodGuyData.level = int.Parse(node.SelectSingleNode("level").InnerText);
						goodGuyData.hp = int.Parse(node.SelectSingleNode("hp").InnerText);
						// atk and def are read as floats here, so decimal text is accepted for
						// them, unlike level, hp and move.
						goodGuyData.atk = float.Parse(node.SelectSingleNode("atk").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.def = float.Parse(node.SelectSingleNode("def").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.aSpd = float.Parse(node.SelectSingleNode("aSpd").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.aRange = float.Parse(node.SelectSingleNode("aRange").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.move = int.Parse(node.SelectSingleNode("move").InnerText);
						goodGuyData.crit = float.Parse(node.SelectSingleNode("crit").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.critD = float.Parse(node.SelectSingleNode("critD").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.pow = float.Parse(node.SelectSingleNode("pow").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.weight = float.Parse(node.SelectSingleNode("weight").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.reg = float.Parse(node.SelectSingleNode("reg").InnerText, CultureInfo.InvariantCulture);
						// The growth values hpUp, atkUp and defUp are parsed as floats with the
						// invariant culture.
						goodGuyData.hpUp = float.Parse(node.SelectSingleNode("hpUp").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.atkUp = float.Parse(node.SelectSingleNode("atkUp").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.defUp = float.Parse(node.SelectSingleNode("defUp").InnerText, CultureInfo.InvariantCulture);            
						// Exactly six active and six passive skill id elements are read per row,
						// so a row missing any of them fails to parse.
						goodGuyData.activeSkill1ID = int.Parse(node.SelectSingleNode("activeSkill1ID").InnerText);
						goodGuyData.activeSkill2ID = int.Parse(node.SelectSingleNode("activeSkill2ID").InnerText);
						goodGuyData.activeSkill3ID = int.Parse(node.SelectSingleNode("activeSkill3ID").InnerText);
						goodGuyData.activeSkill4ID = int.Parse(node.SelectSingleNode("activeSkill4ID").InnerText);
						goodGuyData.activeSkill5ID = int.Parse(node.SelectSingleNode("activeSkill5ID").InnerText);
						goodGuyData.activeSkill6ID = int.Parse(node.SelectSingleNode("activeSkill6ID").InnerText);
						goodGuyData.passiveSkill1ID = int.Parse(node.SelectSingleNode("passiveSkill1ID").InnerText);
						goodGuyData.passiveSkill2ID = int.Parse(node.SelectSingleNode("passiveSkill2ID").InnerText);
						goodGuyData.passiveSkill3ID = int.Parse(node.SelectSingleNode("passiveSkill3ID").InnerText);
						goodGuyData.passiveSkill4ID = int.Parse(node.SelectSingleNode("passiveSkill4ID").InnerText);
						goodGuyData.passiveSkill5ID = int.Parse(node.SelectSingleNode("passiveSkill5ID").InnerText);
						goodGuyData.passiveSkill6ID = int.Parse(node.SelectSingleNode("passiveSkill6ID").InnerText);
						goodGuyData.normalAtkEffect = int.Parse(node.SelectSingleNode("normalAtkEffect").InnerText);	
						goodGuyData.critAtkEffect = int.Parse(node.SelectSingleNode("critAtkEffect").InnerText);
						goodGuyData.soundID = int.Parse(node.SelectSingleNode("soundID").InnerText);
                        goodGuyData.hitSoundPercent = float.Parse(node.SelectSingleNode("hitSoundPercent").InnerText, CultureInfo.InvariantCulture);
						goodGuyData.discripID = int.Parse(node.SelectSingleNode("discripID").InnerText);
						
						// A repeated chaId makes Dictionary.Add throw ArgumentException, so ids
						// must be unique in the file.
						data.Add(goodGuyData.chaId, goodGuyData);
				    }
			    }

			    // keyArray is rebuilt from the whole dictionary in its enumeration order. This
			    // step and the two after it run only when the file was loaded.
			    keyArray = new int[data.Keys.Count];
			    data.Keys.CopyTo(keyArray, 0);
			    loaded = true;
			    // The file is released only after its nodes have been copied into GoodGuy objects.
			    XmlManager.removeResource("Character.xml");
		    }
        }
	}
}
