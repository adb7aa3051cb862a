/*
 * Loads six localized string tables from XML into static dictionaries keyed by integer ID, and
 * serves lookups in the language that tempCountry selects. Load asks XmlLoader for each name in
 * UIFiles, then runs ProcessData on it, which reads every STRING row into a CountryInfo and adds
 * it to the dictionary that matches the file's index in UIFiles. The get_*TextByID methods check
 * the key and delegate to selectCountry, and TextByID wraps two of them as indexers. The
 * dictionaries are static state shared by every caller, and they are cleared and set to null when
 * the application quits.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public class TextTable : MonoBehaviour
{
	
	public static Dictionary<int,CountryInfo> UIData = new Dictionary<int, CountryInfo>();
	public static Dictionary<int, CountryInfo> DialogData = new Dictionary<int, CountryInfo>();
	public static Dictionary<int, CountryInfo> ChaData = new Dictionary<int, CountryInfo>();
	public static Dictionary<int, CountryInfo> EquipData = new Dictionary<int, CountryInfo>();
	public static Dictionary<int, CountryInfo> SkillData = new Dictionary<int, CountryInfo>();
	public static Dictionary<int, CountryInfo> AchieveData = new Dictionary<int, CountryInfo>();
	
	private static bool m_Loaded = false;
	public static bool IsLoaded
	{
		get
		{
			return m_Loaded;
		}
	}
	/// <summary>
	/// selectCountry reads this on every lookup, so changing it switches language without reloading
	/// any table.
	/// </summary>
	public static int tempCountry = 1;//1=TW,2=CN,3=EN,4=JP
	/// <summary>
	/// The array index is passed to ProcessData as textType, so the order must match its switch
	/// cases 0 to 5; for example "SkillText" is index 4 and fills SkillData.
	/// </summary>
	public static string[] UIFiles = { "UIText","DialogText","CharacterText","EquipText",
									"SkillText","AchievementText"};
	

	/// <summary>
	/// Afterwards every table is null, and m_Loaded stays true, so a later Load would not rebuild
	/// them.
	/// </summary>
	private void OnApplicationQuit()
	{
		UIData.Clear();
		UIData=null;
		
		DialogData.Clear();
		DialogData=null;
		
		ChaData.Clear();
		ChaData =null;
		
		EquipData.Clear();
		EquipData=null;
		
		SkillData.Clear();
		SkillData=null;
		
		AchieveData.Clear();
		AchieveData=null;
	}

	//all xml files Loading
	public void Load()
	{
		// m_Loaded is static, so only the first Load call across all instances reads any files.
		if (m_Loaded) return;
		
		string filePath;
		string fileName;
		
		for (int i=0; i<UIFiles.Length; i++)
		{	
			filePath = "GameData/String/" + UIFiles[i];
			// The file name with ".xml" is the key XmlManager uses to find, parse and later
			// release the document.
			fileName = UIFiles[i] + ".xml";
			
			XmlLoader.Instance.load(filePath, fileName, "UTF8");
			// Unity's StartCoroutine runs the iterator immediately up to its first yield.
			StartCoroutine(ProcessData(fileName, i));
		}
		
		m_Loaded = true;
	
	}

	private System.Collections.IEnumerator ProcessData(string fileName, int textType)
	{
		// If the file is not loaded, no rows are read, but the resource is still released at the
		// end.
		if (XmlManager.isFileLoaded(fileName))
		{
			XmlNodeList rowList = XmlManager.findNodeList(fileName, "STRING");
			
			if (rowList.Count > 0)
			{
				int timeToSleep = 0;
				
				foreach (XmlNode node in rowList)
				{
					if (timeToSleep > 10)
					{
						timeToSleep = 0;
						yield return 0;
					}
					
					CountryInfo uitext=new CountryInfo();
					// ID must be integer text; int.Parse throws otherwise, which stops this
					// coroutine before removeResource runs.
					int id = int.Parse(node.SelectSingleNode("ID").InnerText);
					
					//import each country strings from the xml file
					//based on the VersionType
					switch (VersionControl.VersionType)
					{
						case (VersionControl.Type.NCSC):
							uitext.TW = node.SelectSingleNode("TW").InnerText;
							uitext.CN = node.SelectSingleNode("CN").InnerText;	
							uitext.EN = node.SelectSingleNode("EN").InnerText;	
							break;
							
						case (VersionControl.Type.Nib):
							uitext.CN = node.SelectSingleNode("CN").InnerText;
							break;
						
						case (VersionControl.Type.Knowledge):
							uitext.JP = node.SelectSingleNode("JP").InnerText;
							break;
					}

					switch (textType)
					{
						case 0:
							// Dictionary.Add throws on a repeated ID here and in cases 2 to 5;
							// only the dialog table checks first.
							UIData.Add(id, uitext);
							break;
						
						case 1:
							// For a duplicate dialog ID the first row is kept and the later one is
							// only logged.
							if(DialogData.ContainsKey(id))
							{
								Debug.Log("id "+id+" already in the Dialog table");
							}
							else
							{
								DialogData.Add(id, uitext);
							}
							break;	
						
						case 2:
							ChaData.Add(id, uitext);
							break;	
						
						case 3:
							EquipData.Add(id, uitext);
							break;						
						
						case 4:
							SkillData.Add(id, uitext);
							break;	
						
						case 5:
							AchieveData.Add(id, uitext);
							break;	
							
						default:
							
							break;
					}
				}
			}
		}
		
		// The document is released after parsing whether or not it was found loaded.
		XmlManager.removeResource(fileName);
	}
	
	
	// get the text from the selected country
	private static string selectCountry(Dictionary<int, CountryInfo> Data,int ID)
	{
		string text = string.Empty;
		// Callers check ContainsKey first; Data[ID] would throw KeyNotFoundException on an absent
		// ID. An unknown tempCountry returns the warning message itself as the text.
		switch (tempCountry)
			{
				case 1:
					text = Data[ID].TW;
				break;
			
				case 2:
					text = Data[ID].CN;
				break;
			
				case 3:
					text = Data[ID].EN;
				break;
			
				case 4:
					text = Data[ID].JP;
				break;
			
				default:
					text = tempCountry + " is wrong language type! ";
					Debug.LogWarning(text);
				break;
			} 
			
		return text;
	}
	/// <summary>以編號取文字：TextTable.UITextByID[TEXT_ID.OK]</summary>
	public class TextByID
	{
		/// <summary>
		/// Both indexers forward to this delegate, and the TEXT_ID one casts its enum value to int
		/// first.
		/// </summary>
		private Func<int, string> getText;
		public TextByID(Func<int, string> getText) { this.getText = getText; }
		public string this[int ID] { get { return getText(ID); } }
		public string this[TEXT_ID ID] { get { return getText((int)ID); } }
	}
	/// <summary>
	/// Reads UIData; the next wrapper reads ChaData, and the other tables are reached only through
	/// their get_ methods.
	/// </summary>
	public static readonly TextByID UITextByID = new TextByID(get_UITextByID);
	public static readonly TextByID CharacterTextByID = new TextByID(get_CharacterTextByID);

	/// <summary>
	/// Returns the UIData entry in the current language, or an empty string for an absent ID.
	/// </summary>
	public static string get_UITextByID(int ID)
	{
		string text = string.Empty;
		
		if (UIData.ContainsKey(ID))
		{
			text = selectCountry(UIData, ID);
			
		}
		else
		{
			text = string.Empty;
			// The logged warning is the empty string, so it shows that a lookup failed but not
			// which ID.
			Debug.LogWarning(text);
		}
		
		return text;
	}
	
	/// <summary>
	/// Same lookup and fallback as get_UITextByID, over DialogData.
	/// </summary>
	public static string get_DialogTextByID(int ID)
	{
		string text = string.Empty;
		
		if (DialogData.ContainsKey(ID))
		{
			text = selectCountry(DialogData, ID);
			
		}
		else
		{
			text = string.Empty;
			Debug.LogWarning(text);
		}
		
		return text;
	}
	
	/// <summary>
	/// Same lookup and fallback, over ChaData.
	/// </summary>
	public static string get_CharacterTextByID(int ID)
	{
		string text = string.Empty;
		
		if (ChaData.ContainsKey(ID))
		{
			text = selectCountry(ChaData, ID);
			
		}
		else
		{
			text = string.Empty;
			Debug.LogWarning(text);
		}
		
		return text;
	}
	
	/// <summary>
	/// Same lookup and fallback, over EquipData.
	/// </summary>
	public static string get_EquipTextByID(int ID)
	{
		string text = string.Empty;
		
		if (EquipData.ContainsKey(ID))
		{
			text = selectCountry(EquipData, ID);
			
		}
		else
		{
			text = string.Empty;
			Debug.LogWarning(text);
		}
		
		return text;
	}
	
	/// <summary>
	/// Same lookup and fallback, over SkillData.
	/// </summary>
	public static string get_SkillTextByID(int ID)
	{
		string text = string.Empty;
		
		if (SkillData.ContainsKey(ID))
		{
			text = selectCountry(SkillData, ID);
			
		}
		else
		{
			text = string.Empty;
			Debug.LogWarning(text);
		}
		
		return text;
	}
	
	/// <summary>
	/// Same lookup and fallback, over AchieveData.
	/// </summary>
	public static string get_AchievementTextByID(int ID)
	{
		string text = string.Empty;
		
		if (AchieveData.ContainsKey(ID))
		{
			text = selectCountry(AchieveData, ID);
			
		}
		else
		{
			text = string.Empty;
			Debug.LogWarning(text);
		}
		
		return text;
	}
}
