/*
 * Loads drop boxes from DropBox.xml into a static dictionary keyed by id. Each box holds weighted
 * entries that point at DropTable ids. get_DropItem rolls one entry and resolves it through
 * DropTable.get_DropItem, so DropTable must be loaded for it to return anything.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class DropBoxData
{    
	public int dropID;
	public float prob;
}

public class DropBox
{
	public int id;
	public float totalProb;
	public float nothingProb;
	
	public DropBoxData[] dropBoxData;
	
	public DropItem get_DropItem()
	{
		// Unity's float Random.Range includes both ends, so the point lies in [1, totalProb]. A
		// point below nothingProb gives no drop. Otherwise the running sum starts at nothingProb,
		// and the first entry whose sum reaches the point wins. With total 100, nothing 40 and
		// probs 30, 30: point 30 gives null, 55 gives the first entry (sum 70) and 85 gives the
		// second (sum 100).
		float comparingPoint = UnityEngine.Random.Range(1, totalProb);
        DropBoxData containedItem  = null;
		
		if(comparingPoint >= nothingProb)
		{
			float totalComparingPoint = nothingProb;		
			
			foreach(DropBoxData dropBoxData in this.dropBoxData)
			{
				totalComparingPoint += dropBoxData.prob;
				if(totalComparingPoint >= comparingPoint)
				{
                    containedItem = dropBoxData;
					break;
				}
			}
		}
		
		if(containedItem != null)
		{
			return DropTable.get_DropItem(containedItem.dropID);
		}

        return null;
	}
}

public class DropBoxTable : DataLoader
{
	private static bool loaded = false;
	public static Dictionary<int, DropBox> data = new Dictionary<int, DropBox>();
	
	private static int[] keyArray;
	
	public static bool IsLoaded
	{
		get
		{
			return loaded;
		}
	}

	public static DropBox get_DropBox(int keyID)
	{
		if(data.ContainsKey(keyID))
			return data[keyID];
		else
		{
			Debug.LogWarning("keyID " + keyID + " not found.");
			return null;
		}
	}

    public override void Clear()
    {
        data.Clear();
        keyArray = null;
        loaded = false;
    }

	public override void Load()
	{
		if(loaded)
			return;

		string xmlPath = "GameData/DropBox";
		XmlLoader.Instance.load(xmlPath, "DropBox.xml", "UTF8");
		
		if(XmlManager.isFileLoaded("DropBox.xml"))
		{
			XmlNodeList rowList = XmlManager.findNodeList("DropBox.xml", "b");
			int i = 0;
			if( rowList.Count > 0)
			{
				foreach(XmlNode row in rowList)
				{				
					DropBox dropBoxData = new DropBox();
					
					dropBoxData.id = int.Parse(row.SelectSingleNode("ID").InnerText);
					// Total is parsed as an integer before being stored as a float, so it must be
					// whole-number text.
					dropBoxData.totalProb = int.Parse(row.SelectSingleNode("Total").InnerText);
                    dropBoxData.nothingProb = float.Parse(row.SelectSingleNode("Nothing").InnerText, CultureInfo.InvariantCulture);

                    XmlNodeList dataList = row.SelectNodes("Array");	
					
					dropBoxData.dropBoxData = new DropBoxData[dataList.Count];
					
					i = 0;
					foreach(XmlNode status in dataList)
					{
						// Inside this loop, data names the local entry, not the static dictionary.
						// The Add below lies outside the loop and so reaches the dictionary.
						DropBoxData data = new DropBoxData();
						
						data.dropID = int.Parse(status.SelectSingleNode("dropID").InnerText);
						data.prob = float.Parse(status.SelectSingleNode("Possi").InnerText, CultureInfo.InvariantCulture);
						
						dropBoxData.dropBoxData[i] = data;
						i++;
					}
					
					data.Add(dropBoxData.id, dropBoxData);
				}
			}

            loaded = true;
            XmlManager.removeResource("DropBox.xml");
	    }
        // Runs on every Load call that passes the loaded check, even when the file failed to load.
        keyArray = new int[data.Keys.Count];
        data.Keys.CopyTo(keyArray, 0);
    }
}
