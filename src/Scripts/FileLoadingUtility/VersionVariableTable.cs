/*
 * Loads typed key/value entries from an XML file into a static table keyed by each row's Version
 * text, then serves them through three typed getters. Load must run first: until a load succeeds,
 * m_Loaded is false and every getter returns its default (empty string, 0 or 0.0). Each getter
 * checks that the key exists and that the stored Type matches its own, otherwise it logs a warning
 * and returns the default.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
public class VVTable : MonoBehaviour 
{
	public static Dictionary<string,VVData> VV_Data = new Dictionary<string, VVData>();
	public static bool m_Loaded = false;
	
	public void Load()
	{
		XmlLoader.Instance.load("GameData/VersionVariable", "VersionVariable.xml", "UTF8");
		// Cleared before the file check so that, if the file is missing, getters keep returning
		// defaults.
		m_Loaded = false;
		if(XmlManager.isFileLoaded("VersionVariable.xml"))
		{  
			print("VersionVariable Text Loaded.");
		
			XmlNodeList rowList = XmlManager.findNodeList("VersionVariable.xml", "STRING");
			
			if (rowList.Count > 0)
			{
				foreach (XmlNode node in rowList)
				{
					VVData vv = new VVData();
					string version = node.SelectSingleNode("Version").InnerText;
					
					vv.Type = node.SelectSingleNode("Type").InnerText;
					vv.Value = node.SelectSingleNode("Value").InnerText;
					
					// Dictionary.Add throws on a repeated Version, including one added by an
					// earlier Load, because VV_Data is never cleared here.
					VV_Data.Add(version, vv);
				}
			}
			m_Loaded = true;
		}else{Debug.LogWarning("This VersionVariable does not exist.");}
	}
	
	public static string get_VVString(string Version)
	{
		string temp = string.Empty;
		if (m_Loaded)
		{
			if (VV_Data.ContainsKey(Version))
			{
				if(VV_Data[Version].Type!=null)
				{
					// Lowercasing makes the match case-insensitive, so "Int" or "INT" pass the
					// check below.
					var _type = VV_Data[Version].Type.ToLower();
					if(_type =="string")
					{
						temp = VV_Data[Version].Value;
					}else{Debug.LogWarning(Version+"Wrong VersionVariable Type!");}
				}else{Debug.LogWarning(Version+"Null VersionVariable Type!");}	
			}
			else{Debug.LogWarning(Version+"This VersionVariable does not exist.");}
		}
		return temp;
	}
	public static int get_VVInt(string Version)
	{
		int temp = 0;
		if (m_Loaded)
		{
			if (VV_Data.ContainsKey(Version))
			{
				if(VV_Data[Version].Type!=null)
				{
					var _type = VV_Data[Version].Type.ToLower();
					if(_type =="int")
					{
						// int.Parse throws if Value is not a whole number, e.g. "1.5".
						temp = int.Parse(VV_Data[Version].Value);
					}else{Debug.LogWarning(Version+"Wrong VersionVariable Type!");}
				}else{Debug.LogWarning(Version+"Null VersionVariable Type!");}	
			}
			else{Debug.LogWarning(Version+"This VersionVariable does not exist.");}
		}
		return temp;
	}
	public static double get_VVDouble(string Version)
	{
		double temp = 0;
		if (m_Loaded)
		{
			if (VV_Data.ContainsKey(Version))
			{
				if(VV_Data[Version].Type!=null)
				{
					var _type = VV_Data[Version].Type.ToLower();
					if(_type =="double")
					{
						// The invariant culture makes "1.5" parse as 1.5 whatever the device
						// locale is.
						temp = double.Parse(VV_Data[Version].Value, CultureInfo.InvariantCulture);
					}else{Debug.LogWarning(Version+"Wrong VersionVariable Type!");}
				}else{Debug.LogWarning(Version+"Null VersionVariable Type!");}	
			}
			else{Debug.LogWarning(Version+"This VersionVariable does not exist.");}
		}
		return temp;
	}
	
}
public class VVData 
{
	public string Version;
	public string Type;
	public string Value;
}
