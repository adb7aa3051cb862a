/*
 * Gives this object's SpriteText the current language's font and material, and its UI text when
 * textID is zero or more. It runs on Start and each time LanguageManager.Change loops over all
 * instances. Change returns false when the SpriteText or the manager is missing.
 */
using UnityEngine;

/// <summary>
/// 依目前語言換文字的字型，並顯示UI文字表中的文字
/// </summary>
public class LanguageChanger : MonoBehaviour
{
	/// <summary>UI文字編號，小於0時不換文字</summary>
	public int textID = -1;
	/// <summary>是否使用較小的位置(由外部設定)</summary>
	public bool IsSmallPos;

	private SpriteText spriteText;

	void Start()
	{
		Change(true);
	}

	/// <summary>
	/// 換成目前語言的字型，changeText時一併換成textID的文字
	/// </summary>
	public bool Change(bool changeText)
	{
		if (spriteText == null)
			spriteText = GetComponent<SpriteText>();
		if (spriteText == null || LanguageManager.instance == null)
			return false;

		spriteText.SetFont(LanguageManager.instance.curTextAsset, LanguageManager.instance.curLanguageMat);
		if (changeText && textID >= 0)
			spriteText.Text = TextTable.get_UITextByID(textID);
		return true;
	}
}
