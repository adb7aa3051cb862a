/*
 * Tutorial step that ends when the target's HP moves from HPStartPercent to HPEndPercent of its
 * maximum, in either direction. OnEnable caps the target's HP at the start fraction and stops its
 * regeneration and movement. UpdateStep holds the main player at 70% HP or more and points the
 * finger at the target until action 1 is underway. On reaching the goal it restores speeds, clears
 * the action target and ends.
 */
using UnityEngine;

public class GameAttackStep : GameTutorialStep
{
	public PlayerType targetType;
	public int targetID;
	public float HPStartPercent = 1.0f;
	public float HPEndPercent;
	public bool enableMove = true;
	public Transform targetTrans;
	protected CharaControl targetPlayer;
    private float minMainPlayerHP;
	
	void OnDisable()
	{
		// An unfinished step keeps its target, which OnEnable dereferences directly.
		if(booIsComplete == true)
            this.targetPlayer = null;
	}
	
	void OnEnable()
	{
		gameFacade.HideSkillUI = true;
		gameFacade.HideNormalIcons = true;
		finger.ChangeToGameSetting();
		if(targetTrans != null)
        {
			targetPlayer.trans.parent = targetTrans;
            targetPlayer.trans.localPosition = Vector3.zero;
        }
		mainPlayer.GAME_Reg = 0;
		targetPlayer.enabled = true;
		if(targetPlayer.GAME_Hp > targetPlayer.STA_MaxHp*HPStartPercent)
            targetPlayer.GAME_Hp = targetPlayer.STA_MaxHp*HPStartPercent;
        minMainPlayerHP = mainPlayer.STA_MaxHp * 0.7f;
		targetPlayer.GAME_Reg = 0;
		targetPlayer.GAME_MSpd = 0;
		if(!enableMove)
			mainPlayer.GAME_MSpd = 0;
	}
	
	protected override bool CheckSelectingMainPlayer()
	{
		// Passes when GetSelected returns 0 or action 1 is already running; otherwise shows the
		// selection hint and points at the main player.
		if(mainPlayer.GetSelected() == 0 || mainPlayer.GetActionNow() == 1)
		{
			return true;
		}else
		{
			gameFacade.SetHintText(hintSelectTextID);
			finger.SetPointFinger(mainPlayer.trans.position);
			return false;
		}
	}
	
	protected override void UpdateStep()
	{
        if (mainPlayer.GAME_Hp < minMainPlayerHP)
        {
            mainPlayer.GAME_Hp = minMainPlayerHP;
        }
        if(CheckHP())
		{
            if (this.targetPlayer != null) 
                this.targetPlayer.GAME_MSpd = targetPlayer.STA_MSpd/80f;
			if(!enableMove)
				mainPlayer.GAME_MSpd = mainPlayer.STA_MSpd/80f;
			gameFacade.CancelActionTarget(mainPlayer);
			booIsComplete = true;
			enabled = false;
		}else
		{
            if (mainPlayer.GAME_Hp < mainPlayer.GAME_MaxHp * 0.7f)
            {
                mainPlayer.GAME_Hp = mainPlayer.GAME_MaxHp * 0.7f;
            }
			if(mainPlayer.GetActionNow() == 1)
			{
                if (targetType == PlayerType.Monster)
                {
                    targetPlayer.GAME_MSpd = targetPlayer.STA_MSpd / 80f;
                }
				finger.Hide(true);
			}else 
			{
				if(this.targetPlayer != null)
				{
					gameFacade.SetHintText(hintTextID);
					if(fingerType == FingerType.Drag)
						finger.SetDragFinger(mainPlayer.trans.position, targetPlayer.trans.position);
					else
						finger.SetPointFinger(targetPlayer.trans.position);
				}
			}
		}
	}
	
	protected bool CheckHP()
	{
		if(this.targetPlayer == null)
			return true;
		else
		{
			// The direction comes from comparing the two percents. Start 1.0 and end 0.3 completes
			// once HP is at most 30% of STA_MaxHp; start 0.2 and end 0.8 completes at 80% or more.
			// A null target completes at once.
			if(HPStartPercent <= HPEndPercent && targetPlayer.GAME_Hp >= targetPlayer.STA_MaxHp*HPEndPercent)
				return true;
			else if(HPStartPercent >= HPEndPercent && targetPlayer.GAME_Hp <= targetPlayer.STA_MaxHp*HPEndPercent)
				return true;
			else
				return false;			
		}
	}
	
	public override void Initailize()
	{
		base.Initailize();
		targetPlayer = SetPlayer(targetType, targetID);
	}
}
