/*
 * Tutorial step that teaches healing a character through its heal icon. OnEnable caps the target's
 * HP at HPStartPercent of its maximum and stops both characters moving. UpdateStep points at the
 * target's heal icon until the main player targets it, and ends once HP reaches HPEndPercent,
 * restoring both speeds.
 */
using UnityEngine;

public class GameHealByUIStep : GameTutorialStep
{
	public int targetID;
	public float HPStartPercent = 1.0f;
	public float HPEndPercent;
	protected CharaControl targetPlayer;
	
	void OnEnable()
	{
		gameFacade.HideSkillUI = false;
		gameFacade.HideNormalIcons = false;
		gameFacade.HideHeadIcon(0, false);
		gameFacade.DisableCharacterSelection();
		finger.ChangeToGameUISetting(false);
		if(targetPlayer.GAME_Hp > targetPlayer.STA_MaxHp*HPStartPercent)
            targetPlayer.GAME_Hp = targetPlayer.STA_MaxHp*HPStartPercent;
        targetPlayer.GAME_Reg = 0;
		targetPlayer.GAME_MSpd = 0;
		mainPlayer.GAME_MSpd = 0;
	}
	
	protected override void UpdateStep()
	{
		// These icons are hidden again on every update rather than once, overriding any code that
		// shows them.
		gameFacade.skillIcons[0].SetActive(false);
		gameFacade.healIcons[1].SetActive(false);
		if(targetPlayer.GAME_Hp >= targetPlayer.STA_MaxHp*HPEndPercent)
		{
			gameFacade.CancelActionTarget(mainPlayer);
			targetPlayer.GAME_MSpd = targetPlayer.STA_MSpd/80f;
			mainPlayer.GAME_MSpd = mainPlayer.STA_MSpd/80f;
			booIsComplete = true;
			enabled = false;
		}else
		{
			if(mainPlayer.actionTarget != targetPlayer)
			{
				gameFacade.SetHintText(hintTextID);
				finger.ChangeToGameUISetting(false);
				finger.SetPointFinger(gameFacade.healIcons[targetID].transform.position);
			}else
			{
				finger.Hide(true);
			}
		}			
	}
	
	public override void Initailize()
	{
		base.Initailize();
		targetPlayer = SetPlayer(PlayerType.Character, targetID);
	}
}
