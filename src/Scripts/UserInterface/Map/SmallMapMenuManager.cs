using UnityEngine;

/// <summary>
/// 小地圖選單；關卡規則(大關最後一關、隱藏關卡)
/// </summary>
public class SmallMapMenuManager : MonoBehaviour
{
	/// <summary>各大關(第1到第9大關)的最後一關</summary>
	public static readonly int[] chapterFinalStages = { 105, 205, 308, 407, 508, 607, 708, 807, 907 };
	/// <summary>進入下一個大關前的最後一關(第1到第7大關，之後是結局)</summary>
	const int subFinalChapterCount = 7;
	/// <summary>隱藏關卡，通過與否記在PlayerData.passedHiddenStage的各位數</summary>
	public static readonly int[] hiddenStages = { 206, 408, 608, 808, 809, 908, 909 };

	public static bool IsSubFinalStage(int stageID)
	{
		int index = System.Array.IndexOf(chapterFinalStages, stageID);
		return index >= 0 && index < subFinalChapterCount;
	}

	public static bool IsHidenStage(int stageID)
	{
		return System.Array.IndexOf(hiddenStages, stageID) >= 0;
	}

	static long HiddenStageDigit(int stageID)
	{
		long digit = 1;
		for (int i = System.Array.IndexOf(hiddenStages, stageID); i > 0; i--)
			digit *= 10;
		return digit;
	}

	public static bool IsPassedHiddenStage(int stageID)
	{
		if (!IsHidenStage(stageID))
			return false;
		return (PlayerData.passedHiddenStage / HiddenStageDigit(stageID)) % 10 != 0;
	}

	public static void SetPassedHiddenStage(int stageID)
	{
		if (IsHidenStage(stageID) && !IsPassedHiddenStage(stageID))
			PlayerData.passedHiddenStage += HiddenStageDigit(stageID);
	}
}
