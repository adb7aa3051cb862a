/*
 * Runs the stage-clear check once if a win is flagged, then stops updating.
 */
using UnityEngine;

public class WinGameAchievementChecker : MonoBehaviour {

	void Update () 
	{
		if (AchievementManager.isWin)
		{
			AchievementManager.StageClearCheck();
			AchievementManager.isWin = false;
		}
		this.enabled = false;
	}
}
