/*
 * Keeps the current language in a static singleton. curTextAsset and curLanguageMat index the font
 * arrays by the enum value and return null when an array is missing or too short. Change records
 * the language, sets TextTable.tempCountry to the enum value plus one, and refreshes every
 * LanguageChanger in the scene.
 */
using UnityEngine;

/// <summary>
/// 目前使用的語言：文字表的語系與字型
/// </summary>
public class LanguageManager : MonoBehaviour
{
	public enum Language
	{
		/// <summary>繁體中文</summary>
		Chinese,
		/// <summary>簡體中文</summary>
		China,
		English,
		Japanese,
	}

	public static LanguageManager instance;

	/// <summary>各語言的字型資料，依Language排列</summary>
	public TextAsset[] fontTextAssets;
	/// <summary>各語言的字型材質，依Language排列</summary>
	public Material[] fontMaterials;

	private Language curLanguage = Language.English;
	public Language CurLanguage
	{
		get { return curLanguage; }
	}

	public TextAsset curTextAsset
	{
		get { return fontTextAssets != null && (int)curLanguage < fontTextAssets.Length ? fontTextAssets[(int)curLanguage] : null; }
	}

	public Material curLanguageMat
	{
		get { return fontMaterials != null && (int)curLanguage < fontMaterials.Length ? fontMaterials[(int)curLanguage] : null; }
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		// instance is cleared only while it still points here, so a newer manager that replaced it
		// is not wiped.
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// 換語言：文字表改讀該語系(1=TW,2=CN,3=EN,4=JP)，場景中的文字換成該語言
	/// </summary>
	public void Change(Language language)
	{
		curLanguage = language;
		TextTable.tempCountry = (int)language + 1;

		foreach (LanguageChanger changer in FindObjectsOfType(typeof(LanguageChanger)))
			changer.Change(true);
	}
}
