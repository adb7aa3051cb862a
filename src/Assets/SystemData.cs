/*
 * Holds static game options and stores them in PlayerPrefs under "SystemOption" as one
 * underscore-joined string: language ID, BGM, sound, isPostedRanking, isShowHamiMoney and
 * FA2LinkID. SaveSystemOption writes them in that order, and ReadSystemOption parses them back.
 * When nothing is stored, ReadSystemOption falls back to SetDefaultSystemOption. It also overrides
 * the language by version type and market before applying it to LanguageManager.
 */
using System;
using System.Text;
using UnityEngine;
using URandom = UnityEngine.Random;
using Muneris.AppEvent;
using Octane;
using MCrypt = System.Security.Cryptography.MD5CryptoServiceProvider;

public class SystemData {
	
	public const string MD5Key = "MD5_KEY_PLACEHOLDER";
	
	public static GameUIFrameVersion uiFrameVertion;
	#region Option: mute video/sound, and language
	public static bool isBGMEnable = true;
	public static bool isSoundEnable = true;
	
	public static int languageID = (int)LanguageManager.Language.English;
	public static void SaveSystemOption()
	{
		// The order must match ReadSystemOption, which reads fields by position. For example,
		// languageID 1 with the defaults saves as "1_True_True_False_False_0".
		string saveString = languageID.ToString();
		saveString += "_" + isBGMEnable.ToString();
		saveString += "_" + isSoundEnable.ToString();
		saveString += "_" + isPostedRanking.ToString();
		saveString += "_" + isShowHamiMoney.ToString();
		saveString += "_" + FA2LinkID.ToString();
		PlayerPrefs.SetString("SystemOption", saveString);
	}
	
	public static void SetDefaultSystemOption()
	{
		// The Uptown market gets Chinese whatever the version type. Other markets pick by
		// VersionType, and International also goes by the device's system language.
		if(VersionControl.iapMarket == IAPMarket.Uptown)
		{
			LanguageManager.instance.Change(LanguageManager.Language.Chinese);
			languageID = (int)LanguageManager.instance.CurLanguage;
		}
		else if(LanguageManager.instance != null)
		{
			switch(VersionControl.VersionType)
			{
			case VersionSelectEffect.VersionType.International:
				if(Application.systemLanguage == SystemLanguage.Chinese)
				{
					LanguageManager.instance.Change(LanguageManager.Language.Chinese);
				}
				else
				{
					LanguageManager.instance.Change(LanguageManager.Language.English);
				}
				break;
			case VersionSelectEffect.VersionType.China:
				LanguageManager.instance.Change(LanguageManager.Language.China);
				break;
			case VersionSelectEffect.VersionType.Japan:
				LanguageManager.instance.Change(LanguageManager.Language.Japanese);
				break;	
			default:
				break;	
			}	
			
			languageID = (int)LanguageManager.instance.CurLanguage;
		}
		isBGMEnable = true;
		isSoundEnable = true;
		isPostedRanking = false;
		isShowHamiMoney = false;
		FA2LinkID = 0;
	}
	
	public static void ReadSystemOption()
	{
		// The "nothing" default marks a first run. SetDefaultSystemOption then sets the fields but
		// does not save them.
		string saveString = PlayerPrefs.GetString("SystemOption", "nothing");
		if( saveString == null || saveString == "nothing" )
		{
			SetDefaultSystemOption();
			return;
		}
		
		string[] saveStrings = saveString.Split('_');
		
		int strIndex = 0;
		languageID = int.Parse(saveStrings[strIndex]);
		
		// The stored language is overridden here. China and Japan versions force their own
		// language, and International replaces Japanese with English. Uptown is checked last and
		// forces Chinese over all of these.
		switch(VersionControl.VersionType)
		{
		case VersionSelectEffect.VersionType.China:
			languageID = (int)LanguageManager.Language.China;									
			break;
		case VersionSelectEffect.VersionType.Japan:
			languageID = (int)LanguageManager.Language.Japanese;	
			break;	
		case VersionSelectEffect.VersionType.International:
			if(languageID == (int)LanguageManager.Language.Japanese)
			{
				languageID = (int)LanguageManager.Language.English;
			}	
			break;
		}
		
		if(VersionControl.iapMarket == IAPMarket.Uptown)
		{
			languageID = (int)LanguageManager.Language.Chinese;
		}
		
		LanguageManager.instance.Change((LanguageManager.Language)languageID);
		strIndex++;
		isBGMEnable = bool.Parse(saveStrings[strIndex]);
		strIndex++;
		isSoundEnable = bool.Parse(saveStrings[strIndex]);
		
		// The last three fields are optional, so strings saved with only three fields still load.
		// Each is read only while another element remains; a 4-element string sets isPostedRanking
		// and leaves the other two at their current values.
		if(strIndex < (saveStrings.Length - 1) )
		{
			strIndex++;
			isPostedRanking = bool.Parse(saveStrings[strIndex]);	
		}
			
		if(strIndex < (saveStrings.Length - 1) )
		{
			strIndex++;
			isShowHamiMoney = bool.Parse(saveStrings[strIndex]);	
		}
		
		if(strIndex < (saveStrings.Length - 1) )
		{
			strIndex++;
			FA2LinkID = int.Parse(saveStrings[strIndex]);	
		}
	}
	#endregion
	
	#region Ranking
	public static bool isPostedRanking = false;
	public static bool isShowHamiMoney = false;
	public static bool NeedShowPostRanking = false;
	public static bool NeedShowHamiMoney = false;
	#endregion
	
	#region FA2 show
	public static int FA2LinkID = 0;
	#endregion
}
