/*
 * Shows one or more SelectingInfo pages on a set of SpriteTexts and hides any field whose text is
 * empty or whose number is zero. SetInfo starts at page 0 and shows the page button only when
 * there is more than one page; the button steps through the pages. While LockInTutorialState is
 * true, SetInfo, HideAll and paging do nothing, but SetTutorialText still replaces the info with
 * tutorial text.
 */
using UnityEngine;

// 顯示選取物件資訊的看板：名稱、說明、攻防、強化、等級、價格與其他屬性
// 資訊有多頁時（例如技能的說明頁與屬性頁），按 pageButton 換頁
// 教學時顯示教學文字，鎖定時選取物件也不會蓋掉教學文字
public class SelectingInfoBoard : MonoBehaviour
{
	public SpriteText nameText;
	public SpriteText discripText;
	public SpriteText atkText;
	public SpriteText defText;
	public SpriteText plusText;
	public SpriteText levelText;
	public SpriteText moneyText;
	public SpriteText plusMoneyText;
	public SpriteText[] propertyTexts;
	public SpriteText tutorialText;
	public EventButton pageButton;
	
	private SelectingInfo[] infos;
	private int intCurPage = 0;
	private bool booLockInTutorialState = false;
	
	// 教學中鎖定看板
	public bool LockInTutorialState
	{
		get { return booLockInTutorialState; }
		set { booLockInTutorialState = value; }
	}
	
	void OnDestroy()
	{
		infos = null;
		if(pageButton != null)
		{
			pageButton.myEvent = null;
		}
	}
	
	void Awake()
	{
		if(pageButton != null)
		{
			// Wired in Awake and cleared in OnDestroy, so the button keeps no callback into a
			// destroyed board.
			pageButton.myEvent = NextPageEvent;
		}
	}
	
	public void SetInfo(SelectingInfo info)
	{
		SetInfo(new SelectingInfo[] { info });
	}
	
	public void SetInfo(SelectingInfo[] _infos)
	{
		if(booLockInTutorialState)
			return;
		
		infos = _infos;
		intCurPage = 0;
		
		if(tutorialText != null)
		{
			tutorialText.Hide(true);
		}
		if(pageButton != null)
		{
			pageButton.Hide(infos.Length <= 1);
		}
		// The array needs at least one entry, since page 0 is shown straight away.
		ShowPage(infos[intCurPage]);
	}
	
	public void HideAll()
	{
		if(booLockInTutorialState)
			return;
		
		infos = null;
		HideInfo();
		
		if(tutorialText != null)
		{
			tutorialText.Hide(true);
		}
		if(pageButton != null)
		{
			pageButton.Hide(true);
		}
	}
	
	/// <summary>
	/// Not checked against the tutorial lock, so it runs even while the board is locked.
	/// </summary>
	public void SetTutorialText(string text)
	{
		HideInfo();
		if(pageButton != null)
		{
			pageButton.Hide(true);
		}
		
		if(tutorialText != null)
		{
			tutorialText.Text = text;
			tutorialText.Hide(false);
		}
	}
	
	public void HideTutorialText(bool hideState)
	{
		if(tutorialText != null)
		{
			tutorialText.Hide(hideState);
		}
	}
	
	// 換到下一頁資訊
	public void NextPageEvent()
	{
		if(booLockInTutorialState || infos == null)
			return;
		
		// Wraps around: with 3 pages, page 2 goes back to page 0.
		intCurPage = (intCurPage + 1) % infos.Length;
		ShowPage(infos[intCurPage]);
	}
	
	private void ShowPage(SelectingInfo info)
	{
		SetText(nameText, info.name);
		SetText(discripText, info.discripText);
		SetValueText(atkText, TextTable.get_EquipTextByID(1) + " : ", info.atkValue);
		SetValueText(defText, TextTable.get_EquipTextByID(2) + " : ", info.defValue);
		SetValueText(plusText, "+", info.plusValue);
		SetValueText(levelText, "LV", info.equipLevel);
		SetValueText(moneyText, TextTable.get_UITextByID(54), info.gameMoney);
		SetValueText(plusMoneyText, TextTable.get_UITextByID(48), info.plusMoney);
		
		if(propertyTexts != null)
		{
			for(int i = 0; i < propertyTexts.Length; i++)
			{
				// A property line is shown only when info has an entry at that slot whose textID
				// is not -1. Text slots beyond the info's properties are hidden.
				if(info.properties != null && i < info.properties.Length && info.properties[i].textID != -1)
				{
					SetText(propertyTexts[i], TextTable.get_UITextByID(info.properties[i].textID) + " : " + info.properties[i].num.ToString());
				}
				else
				{
					SetText(propertyTexts[i], null);
				}
			}
		}
	}
	
	private void HideInfo()
	{
		SetText(nameText, null);
		SetText(discripText, null);
		SetText(atkText, null);
		SetText(defText, null);
		SetText(plusText, null);
		SetText(levelText, null);
		SetText(moneyText, null);
		SetText(plusMoneyText, null);
		
		if(propertyTexts != null)
		{
			for(int i = 0; i < propertyTexts.Length; i++)
			{
				SetText(propertyTexts[i], null);
			}
		}
	}
	
	// 沒有文字就隱藏
	private void SetText(SpriteText spriteText, string text)
	{
		if(spriteText == null)
			return;
		
		if(string.IsNullOrEmpty(text))
		{
			// The text is cleared as well as hidden.
			spriteText.Text = string.Empty;
			spriteText.Hide(true);
		}
		else
		{
			spriteText.Text = text;
			spriteText.Hide(false);
		}
	}
	
	// 數值為 0 就隱藏
	private void SetValueText(SpriteText spriteText, string label, int value)
	{
		// An atkValue of 0 hides atkText, while 15 shows the attack label, " : " and 15. Negative
		// values are shown.
		SetText(spriteText, (value == 0) ? null : label + value.ToString());
	}
}
