/*
 * Tutorial step that grants one prop with ID 910000, points at prop icon 1 and freezes the main
 * player. It ends when PlayerData.props[1] becomes -1, restoring the player's speed.
 */
using UnityEngine;

public class GameUsePropsStep : GameTutorialStep
{
	void OnEnable()
	{
		gameFacade.AddProps(910000, 1);
		gameFacade.HideNormalIcons = false;
		gameFacade.HideSpecificHeadIcon(1);
		gameFacade.HideHeadIcon(0, true);
		finger.ChangeToGameUISetting(true);
		finger.SetPointFinger(gameFacade.propsIcons[1].transform.position);
		gameFacade.SetHintText(hintTextID);
        mainPlayer.GAME_MSpd = 0;
	}
	
	void Update()
	{
		if(PlayerData.props[1] == -1)
		{
            mainPlayer.GAME_MSpd = mainPlayer.STA_MSpd/80f;
			finger.Hide(true);
			booIsComplete = true;
			enabled = false;
		}
	}
}
