/*
 * Loads per-version switches from VersionControl.xml into VC_Data, keyed by each row's Version
 * text and storing only the language columns for the current VersionType. get_VCbyVersion treats a
 * switch as on only when the text in the tempCountry column is exactly "on". Until Load has found
 * the file, every query returns false.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
public class VCTable : MonoBehaviour 
{
	/// <summary>
	/// Separate from TextTable.tempCountry and defaulting to CN, so switches can follow a different
	/// column than displayed text.
	/// </summary>
	public static int tempCountry = 2;//1=TW,2=CN,3=EN,4=JP
	public static Dictionary<string,CountryInfo> VC_Data = new Dictionary<string, CountryInfo>();
	public static bool m_Loaded = false;
	
	public void Load()
	{
		XmlLoader.Instance.load("GameData/VersionControl", "VersionControl.xml", "UTF8");
		// Reset before parsing, so a Load that cannot find the file leaves every query returning
		// false.
		m_Loaded = false;
		if(XmlManager.isFileLoaded("VersionControl.xml"))
		{  
			print("VersionControl Text Loaded.");
			XmlNodeList rowList = XmlManager.findNodeList("VersionControl.xml", "STRING");
			if (rowList.Count > 0)
			{
				switch (VersionControl.VersionType)
					{
						case (VersionControl.Type.NCSC):
							foreach (XmlNode node in rowList)
							{
								CountryInfo cs = new CountryInfo();
								string version = node.SelectSingleNode("Version").InnerText;
								
								cs.TW = node.SelectSingleNode("TW").InnerText;
								cs.CN = node.SelectSingleNode("CN").InnerText;
								cs.EN = node.SelectSingleNode("EN").InnerText;	
								
								// VC_Data is never cleared here, so each Version may be added only
								// once across all Load calls; Dictionary.Add throws on a repeat.
								VC_Data.Add(version, cs);
							}break;
							
						case (VersionControl.Type.Nib):
							foreach (XmlNode node in rowList)
							{
								CountryInfo cs = new CountryInfo();
								string version = node.SelectSingleNode("Version").InnerText;
								
								cs.CN = node.SelectSingleNode("CN").InnerText;
								
								VC_Data.Add(version, cs);
							}break;
						
						case (VersionControl.Type.Knowledge):
							foreach (XmlNode node in rowList)
							{
								CountryInfo cs = new CountryInfo();
								string version = node.SelectSingleNode("Version").InnerText;
								
								cs.JP = node.SelectSingleNode("JP").InnerText;
								
								VC_Data.Add(version, cs);
							}break;
					}
			}
			// Set even when the file has no STRING rows, in which case every version is reported
			// as absent.
			m_Loaded = true;
		}
	}
	
	/// <summary>
	/// Assumes Version is present; get_VCbyVersion checks ContainsKey before calling.
	/// </summary>
	public static string selectCountry(Dictionary<string,CountryInfo> Data,string Version)
	{
		string temp = string.Empty;
		switch (tempCountry)
		{
			case 1:
				temp = Data[Version].TW;
			break;
			
			case 2:
				temp = Data[Version].CN;
			break;
			
			case 3:
				temp = Data[Version].EN;
			break;
			
			case 4:
				temp = Data[Version].JP;
			break;
			
			default:
				temp = tempCountry + " is wrong Country type! ";
				Debug.LogWarning(temp);
			break;
		} 
		
		return temp;
	}
	
	/// <summary>
	/// For example, with tempCountry 2 and a CN value of "on" the result is true; "On", "off" or an
	/// absent version gives false.
	/// </summary>
	public static bool get_VCbyVersion(string Version)
	{
		string check = string.Empty;
		
		bool isOn = false;
		
		if(m_Loaded == true)
		{
			if(VC_Data.ContainsKey(Version))
			{
				check = selectCountry(VC_Data, Version);
			}
			else
			{
				check = (Version + "Version Control does not exist.");
				Debug.LogWarning(check);
			}
		}
		
		// The comparison is exact and case-sensitive, and the warning text from an absent version
		// never equals "on".
		if(check == "on"){isOn = true;}
		
		return isOn;
	}
}
