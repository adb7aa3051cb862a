/*
 * Steps through AchievementManager.newAchievement one popup at a time. It closes the achievement
 * GUI after the last one, or when nowIdx is -1.
 */
using UnityEngine;

public class ButtonCancel : MonoBehaviour {
	
	public void OnButtonRelease(){
		if(GUIAchievement.control.nowIdx == -1){
			GUIAchievement.control.DisableGUI();
		}else if(GUIAchievement.control.nowIdx < AchievementManager.newAchievement.Count-1){
			GUIAchievement.control.nowIdx++;
			GUIAchievement.control.ShowCompleteGUI(AchievementManager.newAchievement[GUIAchievement.control.nowIdx]);
		}else{
			GUIAchievement.control.DisableGUI();
		}
	}
	
}
