/*
 * Displays one save slot's summary: a character head icon, the player name, play time and money.
 * The head sprite is created by whichever of Hide or Set_RecordInfo runs first. Hide changes each
 * part only when its state differs, and it shows the new-game text exactly when the other parts
 * are hidden.
 */
using UnityEngine;

public class RecordInfo : MonoBehaviour
{
	public PackedSprite headIconPrefab;

	public PackedSprite headOutline;

	public PackedSprite moneyIcon;

	public UIButton deleteButton;

	public SpriteText nameText;

	public SpriteText timeText;

	public SpriteText moneyText;

	public SpriteText newGameText;

	private PackedSprite head;

	public void BuildHeadIcon()
	{
		head = Object.Instantiate(headIconPrefab, Vector3.zero, Quaternion.identity) as PackedSprite;
		head.transform.parent = headOutline.transform;
		head.transform.localPosition = Vector3.forward * -0.2f;
	}

	public void Hide(bool hideState)
	{
		if (newGameText.IsHidden() == hideState)
		{
			newGameText.Hide(!hideState);
		}
		if (deleteButton.IsHidden() != hideState)
		{
			deleteButton.Hide(hideState);
		}
		if (head == null)
		{
			BuildHeadIcon();
		}
		if (head.IsHidden() != hideState)
		{
			head.Hide(hideState);
		}
		if (headOutline.IsHidden() != hideState)
		{
			headOutline.Hide(hideState);
		}
		if (moneyIcon.IsHidden() != hideState)
		{
			moneyIcon.Hide(hideState);
		}
		if (nameText.IsHidden() != hideState)
		{
			nameText.Hide(hideState);
		}
		if (timeText.IsHidden() != hideState)
		{
			timeText.Hide(hideState);
		}
		if (moneyText.IsHidden() != hideState)
		{
			moneyText.Hide(hideState);
		}
	}

	public void Set_RecordInfo(int characterID, string playerName, int totalTime, int money)
	{
		if (head == null)
		{
			BuildHeadIcon();
		}
		// IDs 117, 122 and 152 to 155 are remapped to 13 to 18 before the head animation plays;
		// all other IDs are used as given.
		if (characterID == 117)
		{
			characterID = 13;
		}
		if (characterID == 122)
		{
			characterID = 14;
		}
		if (characterID == 152)
		{
			characterID = 15;
		}
		if (characterID == 153)
		{
			characterID = 16;
		}
		if (characterID == 154)
		{
			characterID = 17;
		}
		if (characterID == 155)
		{
			characterID = 18;
		}
		head.PlayAnim(0, characterID);
		nameText.GetComponent<LanguageChanger>().Change(false);
		nameText.Text = playerName;
		// totalTime is in seconds. For example, 3725 gives 1 hour, 2 minutes and 5 seconds, shown
		// as 01:02:05. Hours are not wrapped at 24.
		int num = totalTime / 3600;
		int num2 = (totalTime / 60) % 60;
		int num3 = totalTime % 60;
		timeText.Text = TransNumberToString(num) + ":" + TransNumberToString(num2) + ":" + TransNumberToString(num3);
		moneyText.Text = money.ToString();
	}

	private string TransNumberToString(int num)
	{
		if (num < 10)
		{
			return "0" + num;
		}
		return num.ToString();
	}
}
