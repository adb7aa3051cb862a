/*
 * Loads StageType.xml once into a static dictionary of StageType rows keyed by stageID, plus a key
 * array. Clear resets everything so that the next Load reads the file again. After parsing, the
 * document is removed from XmlManager.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 關卡類型：地圖類型(SmallMapButton.MapType)、開啟前需通過的關卡、金錢
/// </summary>
public class StageType
{
	public int stageID;
	public int mapType;
	public int neededMapID;
	public int money;
}

public class StageTypeTable : DataLoader
{
	public static Dictionary<int, StageType> data = new Dictionary<int, StageType>();
	public static int[] keyArray;
	private static bool loaded = false;

	public static bool IsLoaded
	{
		get { return loaded; }
	}

	public static StageType get_StageType(int stageID)
	{
		if (data.ContainsKey(stageID)) return data[stageID];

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
		if (loaded)
			return;

		XmlLoader.Instance.load("GameData/StageType", "StageType.xml", "UTF8");
		// If the document did not register, loaded stays false and the next Load tries again.
		if (!XmlManager.isFileLoaded("StageType.xml"))
			return;

		XmlNodeList rowList = XmlManager.findNodeList("StageType.xml", "b");
		foreach (XmlNode node in rowList)
		{
			StageType stageType = new StageType();
			stageType.stageID = int.Parse(node.SelectSingleNode("stageID").InnerText);
			stageType.mapType = int.Parse(node.SelectSingleNode("mapType").InnerText);
			stageType.neededMapID = int.Parse(node.SelectSingleNode("neededMapID").InnerText);
			stageType.money = int.Parse(node.SelectSingleNode("money").InnerText);
			// Dictionary.Add throws on a repeated stageID, and int.Parse throws on a non-numeric
			// field.
			data.Add(stageType.stageID, stageType);
		}
		keyArray = new int[data.Keys.Count];
		data.Keys.CopyTo(keyArray, 0);
		loaded = true;
		XmlManager.removeResource("StageType.xml");
	}
}
