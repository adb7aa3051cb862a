/*
 * Tutorial step that places the main player at start and walks it to moveTarget without input. The
 * layer is 0 during the walk and is set to 26 once the position exactly equals the target.
 */
using UnityEngine;

public class GameAutoMoveStep : GameTutorialStep
{
	public Transform start;
	public Transform moveTarget;
	
	void OnEnable()
	{
		gameFacade.HideNormalIcons = true;
		gameFacade.HideSkillUI = true;
		booCheckSelecting = false;
		mainPlayer.trans.position = start.position;
		mainPlayer.gameObject.layer = 0;
	}
	
	protected override void UpdateStep()
	{
		if(mainPlayer.trans.position != moveTarget.position)
		{
			mainPlayer.Move(moveTarget.position, true);
		}else
		{
			mainPlayer.gameObject.layer = 26;	
			booIsComplete = true;
			enabled = false;
		}
	}
}
