/*
 * On Awake, maps the screen aspect ratio to a frame version stored in SystemData for GameUIFrame
 * components.
 */
using UnityEngine;

public class GameUIFrameMgr : MonoBehaviour
{
	
	void Awake ()
	{
		ChooseUIFrameVertion();
	}

	public static void ChooseUIFrameVertion()
	{
		float screenRatio = (float)Screen.width / (float)Screen.height;
		// Ratios at or below 4:3 leave the stored version unchanged.
		if(screenRatio > 1.88f)
		{
			SystemData.uiFrameVertion = GameUIFrameVersion.BiggerIphone5;
		}
		else if(screenRatio >= 1.77f)
		{
			SystemData.uiFrameVertion = GameUIFrameVersion.Iphone5;
		}
		else if(screenRatio > 1.3333334f)
		{
			SystemData.uiFrameVertion = GameUIFrameVersion.BetweenIpadAndIphone5;
		}
		else
		{
			//is ipad
		}
	}
}
