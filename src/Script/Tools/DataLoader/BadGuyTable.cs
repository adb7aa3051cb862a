/*
 * Loads NPC rows from NPC.xml into a static dictionary of BadGuy keyed by chaId, and answers
 * lookups by id. Load asks XmlLoader for the file, and only when XmlManager reports it loaded does
 * ProcessData run. ProcessData parses every "b" row, fills the dictionary, copies its keys into
 * keyArray, sets the loaded flag and calls removeResource. All state is static, so every instance
 * shares one table, and Clear must run before Load will parse the file again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

using DragonTamerII_GameDefine;

public class BadGuyTable : DataLoader
{
    /// <summary>
    /// Set only after a full parse. While it is false, each Load call requests and parses the file
    /// again.
    /// </summary>
    private static bool loaded = false;
    public static Dictionary<int, BadGuy> data = new Dictionary<int, BadGuy>();
    /// <summary>
    /// Copy of the dictionary keys taken at the end of ProcessData, in the dictionary's enumeration
    /// order. It is null before that and after Clear.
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
    /// Logs and returns null for an id that is not in the table, which is every id until Load has
    /// succeeded, so callers must check for null.
    /// </summary>
    public static BadGuy get_BadGuy(int chaId)
    {
        if (data.ContainsKey(chaId))
            return data[chaId];
        else
        {
            Debug.Log("chaId " + chaId + " not found.");
            return null;
        }
    }

    /// <summary>
    /// Empties the shared table and drops the loaded flag, so the next Load reads NPC.xml again.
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
            string xmlPath = "GameData/NPC";
            XmlLoader.Instance.load(xmlPath, "NPC.xml", "UTF8");

            // If the file is not reported loaded, nothing is parsed and loaded stays false, so a
            // later Load call retries.
            if (XmlManager.isFileLoaded("NPC.xml"))
            {
                ProcessData();
            }
        }
    }


    private void ProcessData()
    {
        XmlNodeList rowList = XmlManager.findNodeList("NPC.xml", "b");
        // With no rows the loop is skipped, but keyArray still becomes an empty array and the
        // table is marked loaded.
        if (rowList.Count > 0)
        {
            string stringIconID = null;

            foreach (XmlNode node in rowList)
            {   
                BadGuy npcData = new BadGuy();
                 
                // Every child element read below must exist and hold parseable text. A missing
                // element makes InnerText throw NullReferenceException, and bad text makes Parse
                // throw FormatException, which stops the load before loaded is set.
                npcData.chaId = int.Parse(node.SelectSingleNode("chaId").InnerText);
                npcData.nameID = int.Parse(node.SelectSingleNode("nameID").InnerText);
                npcData.typeID = int.Parse(node.SelectSingleNode("typeID").InnerText);
                npcData.AIID = int.Parse(node.SelectSingleNode("AIID").InnerText);
                npcData.modelID = int.Parse(node.SelectSingleNode("modelID").InnerText);
            
                stringIconID = node.SelectSingleNode("iconID").InnerText;
                // Only the first four characters are parsed, e.g. "123456" gives 1234. Text of
                // three characters or fewer leaves iconID unassigned.
                if(stringIconID.Length > 3)
                    npcData.iconID = int.Parse(stringIconID.Substring(0,4));
               
                // Floats are parsed with the invariant culture, so "1.5" reads the same whatever
                // the device locale.
                npcData.chaHeight = float.Parse(node.SelectSingleNode("chaHeight").InnerText, CultureInfo.InvariantCulture);
                npcData.chaRadius = float.Parse(node.SelectSingleNode("chaRadius").InnerText, CultureInfo.InvariantCulture);               
                npcData.chaColliderRadius = float.Parse(node.SelectSingleNode("chaColliderRadius").InnerText, CultureInfo.InvariantCulture);
                npcData.chaClickWidth = float.Parse(node.SelectSingleNode("chaClickWidth").InnerText, CultureInfo.InvariantCulture);
                npcData.chaClickDepth = float.Parse(node.SelectSingleNode("chaClickDepth").InnerText, CultureInfo.InvariantCulture);
                npcData.chaClickHeight = float.Parse(node.SelectSingleNode("chaClickHeight").InnerText, CultureInfo.InvariantCulture);
                npcData.level = int.Parse(node.SelectSingleNode("level").InnerText);
                npcData.hp = int.Parse(node.SelectSingleNode("hp").InnerText);
                npcData.atk = int.Parse(node.SelectSingleNode("atk").InnerText);
                npcData.def = int.Parse(node.SelectSingleNode("def").InnerText);
                npcData.aSpd = float.Parse(node.SelectSingleNode("aSpd").InnerText, CultureInfo.InvariantCulture);
                npcData.aRange = float.Parse(node.SelectSingleNode("aRange").InnerText, CultureInfo.InvariantCulture);
                npcData.move = int.Parse(node.SelectSingleNode("move").InnerText);
                npcData.crit = float.Parse(node.SelectSingleNode("crit").InnerText, CultureInfo.InvariantCulture);
                npcData.critD = float.Parse(node.SelectSingleNode("critD").InnerText, CultureInfo.InvariantCulture);
                npcData.pow = float.Parse(node.SelectSingleNode("pow").InnerText, CultureInfo.InvariantCulture);
                npcData.weight = float.Parse(node.SelectSingleNode("weight").InnerText, CultureInfo.InvariantCulture);
                npcData.reg = float.Parse(node.SelectSingleNode("reg").InnerText, CultureInfo.InvariantCulture);
                npcData.exp = int.Parse(node.SelectSingleNode("exp").InnerText);
                npcData.bigLevel = float.Parse(node.SelectSingleNode("bigLevel").InnerText, CultureInfo.InvariantCulture);
                npcData.normalAtkEffect = int.Parse(node.SelectSingleNode("normalAtkEffect").InnerText);
                npcData.critAtkEffect = int.Parse(node.SelectSingleNode("critAtkEffect").InnerText);
                npcData.soundID = int.Parse(node.SelectSingleNode("soundID").InnerText);
                npcData.hitSoundPercent = float.Parse(node.SelectSingleNode("hitSoundPercent").InnerText, CultureInfo.InvariantCulture);

                // Dictionary.Add throws ArgumentException on a repeated chaId, so ids must be
                // unique in the file.
                data.Add(npcData.chaId, npcData);
            }
        }

        keyArray = new int[data.Keys.Count];
        data.Keys.CopyTo(keyArray, 0);
        loaded = true;
        // The file is released only after all its nodes have been copied into BadGuy objects.
        XmlManager.removeResource("NPC.xml");
    }
}
