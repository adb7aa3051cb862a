/*
 * Runs the stage-select screen of one chapter map. Start takes the map index from LevelLoader if
 * it exists, otherwise from BigMapMenuManager.curSmallMapID, and shows only that map. It then
 * hooks each stage button's select and go-battle callbacks to this class and lets every button set
 * its own state. A selected button is remembered, and its go-battle callback runs a coroutine that
 * walks the team models to it and then loads its stage. Static helpers tell whether a stage ends
 * chapters 1 to 7 and keep passed hidden stages as decimal digits of PlayerData.passedHiddenStage.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 小地圖選單：選擇關卡、英雄前往關卡後進入戰鬥；關卡規則(大關最後一關、隱藏關卡)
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
		// An unlisted stage gives -1, so false. Stage 707 is at index 6, so true; 807 is at index
		// 7, so false.
		return index >= 0 && index < subFinalChapterCount;
	}

	public static bool IsHidenStage(int stageID)
	{
		return System.Array.IndexOf(hiddenStages, stageID) >= 0;
	}

	/// <summary>
	/// Gives 10 to the power of the stage's index in hiddenStages, e.g. 608 at index 3 gives 1000.
	/// An unlisted stage gives 1, so callers check IsHidenStage first.
	/// </summary>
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
		// Example: passedHiddenStage 1010 with stage 408 (digit 10) gives 1010 / 10 = 101, and 101
		// % 10 = 1, so it counts as passed.
		return (PlayerData.passedHiddenStage / HiddenStageDigit(stageID)) % 10 != 0;
	}

	public static void SetPassedHiddenStage(int stageID)
	{
		// Adding only when the digit is still 0 keeps each digit at 0 or 1, so no carry spills
		// into the next hidden stage's digit.
		if (IsHidenStage(stageID) && !IsPassedHiddenStage(stageID))
			PlayerData.passedHiddenStage += HiddenStageDigit(stageID);
	}

	/// <summary>各小地圖(大關)的場景物件，依小地圖編號排列，其下有SmallMapButtonManager與SmallMapMoverManager</summary>
	public GameObject[] smallMaps;

	private SmallMapButtonManager buttonManager;
	private SmallMapMoverManager moverManager;
	/// <summary>目前選擇的關卡</summary>
	private SmallMapButton curMapButton;
	private bool booGoingBattle = false;

	public SmallMapButton CurMapButton { get { return curMapButton; } }

	void OnDestroy()
	{
		buttonManager = null;
		moverManager = null;
		curMapButton = null;
	}

	void Start()
	{
		int smallMapID = BigMapMenuManager.curSmallMapID;
		if (LevelLoader.instance != null)
			smallMapID = LevelLoader.instance.smallMapID;
		// The chosen index is written back so BigMapMenuManager.curSmallMapID matches the map
		// shown.
		BigMapMenuManager.curSmallMapID = smallMapID;

		// 只顯示目前的小地圖
		for (int i = 0; i < smallMaps.Length; i++)
			smallMaps[i].SetActive(i == smallMapID);
		buttonManager = smallMaps[smallMapID].GetComponentInChildren<SmallMapButtonManager>();
		// moverManager may be null and is checked below; buttonManager is used without a check.
		moverManager = smallMaps[smallMapID].GetComponentInChildren<SmallMapMoverManager>();

		buttonManager.Initailize();
		SmallMapButton[] mapButtons = buttonManager.mapButtons;
		for (int i = 0; i < mapButtons.Length; i++)
		{
			// Callbacks are set in a loop of their own before any SetMapState runs, so a selection
			// made while states are set already reaches SelectStageEvent.
			mapButtons[i].selectedEvent = SelectStageEvent;
			mapButtons[i].goBattleEvent = GoBattleEvent;
		}
		// 設定開啟狀態，目前要打的關卡會被選擇
		for (int i = 0; i < mapButtons.Length; i++)
			mapButtons[i].SetMapState();

		if (moverManager != null)
		{
			SetTeamToMovers();
			moverManager.EnterScene();
		}

		if (LevelLoader.instance != null)
		{
			LevelLoader.instance.LoadingValue = 1.0f;
			LevelLoader.instance.loading.Hide(true);
		}
	}

	/// <summary>
	/// 隊伍的英雄模型放到移動物件上
	/// </summary>
	void SetTeamToMovers()
	{
		MenuDataCenter dataCenter = MenuDataCenter.instance;
		if (dataCenter == null || dataCenter.characterBuilder == null || dataCenter.CharacterInfo == null)
			return;

		int moverIndex = 0;
		// moverIndex moves on only for filled team slots (-1 is empty), so members fill movers
		// without gaps. Example: teamInfoIndex {3, -1, 5} with two movers puts info 3 on mover 0
		// and info 5 on mover 1.
		for (int i = 0; i < dataCenter.teamInfoIndex.Length && moverIndex < moverManager.mover.Length; i++)
		{
			int infoIndex = dataCenter.teamInfoIndex[i];
			if (infoIndex == -1)
				continue;
			SmallMapMover mover = moverManager.mover[moverIndex];
			mover.SetMenuCharacter(dataCenter.characterBuilder.Build(dataCenter.CharacterInfo[infoIndex].ModelID, mover.transform));
			moverIndex++;
		}
	}

	void SelectStageEvent(SmallMapButton mapButton)
	{
		curMapButton = mapButton;
	}

	/// <summary>
	/// 再點一次已開啟的關卡：英雄前往關卡，然後進入戰鬥
	/// </summary>
	void GoBattleEvent()
	{
		if (booGoingBattle || curMapButton == null)
			return;
		// Nothing in this class clears the flag, so every later go-battle tap on this screen is
		// ignored.
		booGoingBattle = true;
		StartCoroutine(GoBattle(curMapButton));
	}

	IEnumerator GoBattle(SmallMapButton mapButton)
	{
		if (moverManager != null)
		{
			for (int i = 0; i < moverManager.mover.Length; i++)
				moverManager.mover[i].SetTarget(mapButton.transform);
			moverManager.StartMove();
			while (!moverManager.IsEndMove())
				yield return null;
		}
		// With no mover manager, the stage loads at once without the walk.
		LevelLoader.instance.Load_Game(mapButton.mapName);
	}
}
