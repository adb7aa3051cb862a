/*
 * Debug IMGUI window for stage progress. Chapter buttons pick a chapter, and the scroll view shows
 * one row per regular stage of that chapter plus its hidden stages. Each row can mark its stage as
 * passed or load it. The bottom buttons load the chapter's small map or the big map.
 */
using UnityEngine;

/// <summary>
/// GM選單的關卡視窗：選大關，設定通過的關卡，或直接進入關卡、小地圖
/// </summary>
public class StageSelectGMInfo : MonoBehaviour
{
	/// <summary>目前選擇的大關(1到9)</summary>
	private int intCurChapter = 1;
	private Vector2 scrollPosition = Vector2.zero;
	private string stageMsg = string.Empty;

	public void MainWindowFunc(int windowID)
	{
		GUILayout.Box("PassedStage : " + PlayerData.passedStage + "   PassedHiddenStage : " + PlayerData.passedHiddenStage);

		GUILayout.BeginHorizontal();
		{
			// There is one button per entry of chapterFinalStages, so intCurChapter stays between
			// 1 and that length and the index intCurChapter - 1 below is valid.
			for (int i = 1; i <= SmallMapMenuManager.chapterFinalStages.Length; i++)
			{
				if (GUILayout.Button("Chapter " + i))
				{
					intCurChapter = i;
					stageMsg = string.Empty;
				}
			}
		}
		GUILayout.EndHorizontal();

		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		{
			int finalStage = SmallMapMenuManager.chapterFinalStages[intCurChapter - 1];
			// Stage ids are chapter * 100 + n; if chapter 3's final stage is 305, rows 301 to 305
			// are drawn.
			for (int stageID = intCurChapter * 100 + 1; stageID <= finalStage; stageID++)
			{
				StageRow(stageID);
			}
			for (int i = 0; i < SmallMapMenuManager.hiddenStages.Length; i++)
			{
				// Integer division picks out this chapter's hidden stages, for example 3xx for
				// chapter 3.
				if (SmallMapMenuManager.hiddenStages[i] / 100 == intCurChapter)
				{
					StageRow(SmallMapMenuManager.hiddenStages[i]);
				}
			}
		}
		GUILayout.EndScrollView();

		GUILayout.BeginHorizontal();
		{
			if (GUILayout.Button("Go SmallMap " + intCurChapter))
			{
				BigMapMenuManager.curSmallMapID = intCurChapter - 1;
				LevelLoader.instance.Load_SmallmapMenuForItemMall(intCurChapter - 1);
			}
			if (GUILayout.Button("Go BigMap"))
			{
				LevelLoader.instance.Load_BigmapMenu();
			}
		}
		GUILayout.EndHorizontal();

		GUILayout.Box(stageMsg);
	}

	// 一個關卡：名稱、是否通過，設為通過或直接進入
	private void StageRow(int stageID)
	{
		string stageName = "Level0" + stageID;
		bool booHidden = SmallMapMenuManager.IsHidenStage(stageID);
		// A regular stage counts as passed when passedStage is at or beyond it.
		bool booPassed = booHidden ? SmallMapMenuManager.IsPassedHiddenStage(stageID) : PlayerData.passedStage >= stageID;

		GUILayout.BeginHorizontal();
		{
			GUILayout.Box(stageName + (booHidden ? " (Hidden)" : string.Empty) + (booPassed ? " : Passed" : string.Empty));
			if (GUILayout.Button("Pass " + stageID))
			{
				if (booHidden)
				{
					SmallMapMenuManager.SetPassedHiddenStage(stageID);
				}
				else
				{
					// This sets the value rather than raising it: passing 301 after 305 lowers
					// passedStage to 301.
					PlayerData.passedStage = stageID;
				}
				stageMsg = "Stage " + stageID + " passed.";
			}
			if (GUILayout.Button("Play " + stageName))
			{
				BigMapMenuManager.curSmallMapID = intCurChapter - 1;
				LevelLoader.instance.Load_Game(stageName);
			}
		}
		GUILayout.EndHorizontal();
	}
}
