/*
 * Tutorial step that points at head icon iconIndex and completes once GetSelected returns 0.
 * Initailize turns off the base selection check, since selecting is this step's goal.
 */
using UnityEngine;

public class GameTapHeadIconStep : GameTutorialStep
{
	public int iconIndex;

	void OnEnable()
	{
		gameFacade.HideSkillUI = false;
		gameFacade.HideHealIcons = true;
		gameFacade.HideNormalIcons = false;
		gameFacade.SetHintText(hintTextID);
		finger.ChangeToGameUISetting(false);
		finger.SetPointFinger(gameFacade.headIcons[iconIndex].transform.position);
	}
	
	public override void Initailize()
	{
		base.Initailize();
		booCheckSelecting = false;
	}
	
	protected override void UpdateStep()
	{
		if(mainPlayer.GetSelected() == 0 )
		{
			finger.Hide(true);
			booIsComplete = true;
			enabled = false;
		}
	}
}
