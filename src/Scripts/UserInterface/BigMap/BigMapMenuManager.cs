using UnityEngine;

/// <summary>
/// 大地圖選單；目前的小地圖(大關)與道具商店開啟關卡的規則
/// </summary>
public class BigMapMenuManager : MonoBehaviour
{
	/// <summary>目前所在的小地圖(大關)編號</summary>
	public static int curSmallMapID = 0;

	/// <summary>
	/// 讓第bigStageID大關的關卡全部開啟時，需通過的關卡(該大關最後一關的前一關)
	/// </summary>
	public static int getNextStageIDForItemMall(int bigStageID)
	{
		if (bigStageID < 1 || bigStageID > SmallMapMenuManager.chapterFinalStages.Length)
			return PlayerData.passedStage;
		return SmallMapMenuManager.chapterFinalStages[bigStageID - 1] - 1;
	}

	/// <summary>
	/// 目前可打的大關，關卡是否已全部開啟
	/// </summary>
	public static bool checkNowStageAllOpen(int passedStageID)
	{
		if (passedStageID == 0 || SmallMapMenuManager.IsSubFinalStage(passedStageID))
			return false;
		return passedStageID >= getNextStageIDForItemMall(passedStageID / 100);
	}
}
