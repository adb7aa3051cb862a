/*
 * Loads drop definitions from Drop.xml into a static dictionary of DropItem keyed by the row ID,
 * and picks random treasure from them. get_Treasure chooses one DropItemData by a weighted running
 * sum, and GetRandAmount then rolls a quantity for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class DropItem
{
    public float totalProb;
    public float nothingProb;
    public int iconID;

    public DropItemData[] itemDataArray;
    
    public DropItemData get_Treasure()
    {
		// Uses the same selection as DropBox.get_DropItem. The point lies in [1, totalProb] and a
		// point under nothingProb gives null. Otherwise the first entry whose running sum from
		// nothingProb reaches the point is returned, or null if the point lies past the last sum.
		float comparingPoint = UnityEngine.Random.Range(1, totalProb);
		
		if(comparingPoint >= nothingProb)
		{
			float totalComparingPoint = nothingProb;		
			
			foreach(DropItemData data in itemDataArray)
			{
				totalComparingPoint += data.possi;
				if(totalComparingPoint >= comparingPoint)
				{
					return data;
				}
			}
		}
		return null;
    }
}

public class DropItemData
{  
	public int equipID;
	public int numMin;
	public int numMax;
	public float possi;

    public int GetRandAmount()
    {
        // Integer Random.Range excludes its upper bound, so the +1 makes numMax reachable: numMin
        // 2 and numMax 5 give 2 to 5.
        return UnityEngine.Random.Range(numMin, numMax + 1);
    }
}

public class DropTable : DataLoader
{
	private static bool loaded = false;
	public static Dictionary<int, DropItem> data = new Dictionary<int, DropItem>();
	
	public static bool IsLoaded
	{
		get
		{
			return loaded;
		}
	}

    public static DropItem get_DropItem(int dropItemID)
	{
		if(data.ContainsKey(dropItemID))
			return data[dropItemID];
		else
		{
			Debug.LogWarning("dropItemID " + dropItemID + " not found.");
			return null;
		}
	}

    public override void Clear()
    {
        data.Clear();
        loaded = false;
    }

	public override void Load()
	{
		if(loaded)
			return;

		string xmlPath = "GameData/Drop";
		XmlLoader.Instance.load(xmlPath, "Drop.xml", "UTF8");
		
		if(XmlManager.isFileLoaded("Drop.xml"))
		{
			int dropItemID = 0;
			int i = 0;
			
			XmlNodeList rowList = XmlManager.findNodeList("Drop.xml", "b");
			if( rowList.Count > 0)
			{
				foreach(XmlNode row in rowList)
				{				
					DropItem itemData = new DropItem();

					// The row ID serves only as the dictionary key and is not stored on the
					// DropItem.
					dropItemID = int.Parse(row.SelectSingleNode("ID").InnerText);
					// Total and Nothing must be whole numbers here, since both use int.Parse.
					itemData.totalProb = int.Parse(row.SelectSingleNode("Total").InnerText);
                    itemData.nothingProb = int.Parse(row.SelectSingleNode("Nothing").InnerText);
                    itemData.iconID = int.Parse(row.SelectSingleNode("iconID").InnerText);

					XmlNodeList treasureDataList = row.SelectNodes("Array");	
					
					itemData.itemDataArray = new DropItemData[treasureDataList.Count];
					
					i = 0;
					foreach(XmlNode treasure in treasureDataList)
					{
						DropItemData treasureData = new DropItemData();           
                        string str = treasure.SelectSingleNode("ItemID").InnerText;
                        // An empty ItemID leaves equipID at 0 instead of throwing. NumMin, NumMax
                        // and Possi are still required.
                        if (str != string.Empty)
                            treasureData.equipID = int.Parse(treasure.SelectSingleNode("ItemID").InnerText);
                        treasureData.numMin = int.Parse(treasure.SelectSingleNode("NumMin").InnerText);
                        treasureData.numMax = int.Parse(treasure.SelectSingleNode("NumMax").InnerText);
                        treasureData.possi = float.Parse(treasure.SelectSingleNode("Possi").InnerText, CultureInfo.InvariantCulture);

						
						itemData.itemDataArray[i] = treasureData;
						i++;
					}
					
					data.Add(dropItemID, itemData);
				}
			}
			// Set only when the file loaded; otherwise a later Load call tries again.
			loaded = true;
			XmlManager.removeResource("Drop.xml");
		}
	}
}
