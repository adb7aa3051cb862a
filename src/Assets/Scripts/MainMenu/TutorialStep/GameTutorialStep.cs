/*
 * Base for in-game tutorial steps. Components start disabled, and Initailize resolves the main
 * player. While booCheckSelecting is set, each Update first requires the main player to be
 * selected, showing a hint otherwise, before calling the subclass's UpdateStep.
 */
using UnityEngine;

public class GameTutorialStep : TutorialStep
{
	public enum PlayerType{Character, Monster, Box}
	
	public PlayerType mainPlayerType;
	public int mainPlayerID;
	protected CharaControl mainPlayer;
	public int hintSelectTextID = -1;
	public int hintTextID = -1;
	[HideInInspector]
	public bool booCheckSelecting = true;

	protected virtual void Awake()
	{
		enabled = false;
	}
	
	void Update()
	{
		if(booCheckSelecting)
		{
			if(!CheckSelectingMainPlayer())
				return;
		}		
		UpdateStep();
	}
	
	public override void Initailize()
	{
		mainPlayer = SetPlayer(mainPlayerType, mainPlayerID);
	}
	
	public CharaControl SetPlayer(PlayerType playerType, int playerID)
	{
			switch(playerType)
			{
			case PlayerType.Character:
				// IDs are clamped into the array, so ID 5 with three characters returns
				// characters[2]. Any type other than Character or Monster falls through to boxes.
				return gameFacade.characters[Mathf.Clamp(playerID, 0, gameFacade.characters.Length-1)];
			case PlayerType.Monster:
				return gameFacade.monsters[Mathf.Clamp(playerID, 0, gameFacade.monsters.Length-1)];
			}
		return gameFacade.boxes[Mathf.Clamp(playerID, 0, gameFacade.boxes.Length-1)];
	}

	protected virtual bool CheckSelectingMainPlayer()
	{
		if(mainPlayer.GetSelected() != 0)
		{
			finger.ChangeToGameSetting();
			finger.SetPointFinger(mainPlayer.trans.position);
			gameFacade.SetHintText(hintSelectTextID);
			return false;
		}else
		{
			return true;
		}
	}
	
	protected virtual void UpdateStep()
	{
		
	}
}
