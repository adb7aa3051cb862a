/*
 * Tutorial step that freezes the main player and points at skill icon skillIndex until the player
 * enters action 3, then restores speed and ends. The icon position is captured once in OnEnable,
 * so the finger stays there even if the icon later moves.
 */
using UnityEngine;
using System.Collections;

public class GameUseSkillStep : GameTutorialStep
{
	public int skillIndex;
	public bool hideHealIcon;
	private Vector3 skillPos;
	
	void OnEnable()
	{
		gameFacade.HideSkillUI = false;
		gameFacade.HideHealIcons = hideHealIcon;
		skillPos = gameFacade.skillIcons[skillIndex].transform.position;
        mainPlayer.GAME_MSpd = 0;
	}

	protected override void UpdateStep()
	{
		if(mainPlayer.GetActionNow() == 3)
		{
            mainPlayer.GAME_MSpd = mainPlayer.STA_MSpd/80f;
			finger.Hide(true);
			booIsComplete = true;
			enabled = false;
		}else
		{
			gameFacade.SetHintText(hintTextID);
			finger.ChangeToGameUISetting(false);
			finger.SetPointFinger(skillPos);
		}
	}
	
	IEnumerator WaitForSkillEnd()
	{
        yield return new WaitForSeconds(3.0f);
		booIsComplete = true;
	}	
}
