/*
 * Final tutorial step. CheckMoveOut takes control from the player and makes every character face
 * world -Z, speed up by half and play its win animation. After three seconds it sets
 * booMoveOutNow. From then on, Update walks all characters toward outTarget; once each is within
 * targetRange, it marks the step complete and loads the first chapter.
 */
using UnityEngine;
using System.Collections;

public class GameEndStep : TutorialStep 
{
	public Transform outTarget;
	public float targetRange = 2.0f;
	public int textID = -1;
	public int dialogIconID = 12;
    public int dialogID = 2;
	private bool booMoveOutNow;

	void OnEnable()
	{
		StartCoroutine(CheckMoveOut());
		if(textID != -1)
			gameFacade.ShowDialog(dialogID, textID, dialogIconID);
	}
	
	void Awake()
	{
		enabled = false;
	}
	
	void Update()
	{
		if(booMoveOutNow)
		{
			if(CheckEnd())
			{
				booIsComplete = true;
				enabled = false;
                LevelLoader.instance.Load_FirstChapter();
			}else
			{
				for(int i=0;i<gameFacade.characters.Length;i++)
				{
					gameFacade.characters[i].Move(outTarget.position, true);
				}
			}
		}
	}

	private bool CheckEnd()
	{
		bool result = true;
		for(int i=0;i<gameFacade.characters.Length;i++)
		{
			// Squared distances avoid a square root; with targetRange 2, a character counts as
			// arrived within 4 squared units.
			if((outTarget.position - gameFacade.characters[i].trans.position).sqrMagnitude > targetRange*targetRange)
			{
				result = false;
				break;
			}
		}
		return result;
	}
	
	private IEnumerator CheckMoveOut()
	{
		gameFacade.fingerControl.SetPCsControllable(false);
		for(int i=0;i<gameFacade.characters.Length;i++)
		{
			gameFacade.characters[i].actionTarget = null;
			gameFacade.characters[i].GAME_MSpd *= 1.5f;
			gameFacade.characters[i].trans.LookAt(gameFacade.characters[i].trans.position - Vector3.forward);
			gameFacade.characters[i].SendMessage("AnimationWin");
			gameFacade.characters[i].gameObject.layer = 0;
		}
		yield return new WaitForSeconds(3);
		booMoveOutNow = true;
	}
}
