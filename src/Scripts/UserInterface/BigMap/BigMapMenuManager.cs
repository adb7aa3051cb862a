/*
 * Big map menu. Awake builds the team leader's model on the map character. Start collects the
 * chapter buttons, wires their events, places the mover at the current chapter's path node and
 * selects a chapter, which sends the mover along the path. A button's go-battle event loads the
 * selected chapter's small map. The static helpers use chapterFinalStages to work out which stage
 * must be passed for a chapter to count as fully opened.
 */
using UnityEngine;

/// <summary>
/// 大地圖選單：選擇大關、角色沿著路徑走到大關後進入小地圖；目前的小地圖(大關)與道具商店開啟關卡的規則
/// </summary>
public class BigMapMenuManager : BaseIconManager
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
		// Returns the stage before the chapter's final stage: if chapter 2's final stage were 210,
		// it returns 209. Chapters outside 1..length return passedStage.
		return SmallMapMenuManager.chapterFinalStages[bigStageID - 1] - 1;
	}

	/// <summary>
	/// 目前可打的大關，關卡是否已全部開啟
	/// </summary>
	public static bool checkNowStageAllOpen(int passedStageID)
	{
		// The chapter is passedStageID / 100; for example, 209 with chapter 2 ending at 210 gives
		// 209 >= 209, which is true. 0 and sub-final stages give false.
		if (passedStageID == 0 || SmallMapMenuManager.IsSubFinalStage(passedStageID))
			return false;
		return passedStageID >= getNextStageIDForItemMall(passedStageID / 100);
	}

	/// <summary>沿著MapPath移動的物件</summary>
	public MapMover mapMover;
	/// <summary>跟著mapMover的角色</summary>
	public BigMapCharController charController;

	[HideInInspector]
	public BigMapButton[] mapButtons;
	/// <summary>目前選擇的大關</summary>
	private BigMapButton curMapButton;
	private MenuCharController menuCharacter;

	public BigMapButton CurMapButton { get { return curMapButton; } }

	void OnDestroy()
	{
		curMapButton = null;
		menuCharacter = null;
	}

	void Awake()
	{
		SetCharacter();
	}

	void Start()
	{
		GameObject buttonParent = iconParent != null ? iconParent : gameObject;
		mapButtons = buttonParent.GetComponentsInChildren<BigMapButton>();
		SetSelectionController(GetComponent<SingleSelectionController>(), mapButtons);

		for (int i = 0; i < mapButtons.Length; i++)
		{
			// These are assigned with =, which replaces any handler already on the button.
			mapButtons[i].selectedEvent = SelectMapEvent;
			mapButtons[i].goBattleEvent = GoSmallMapEvent;
			mapButtons[i].SetMapState();
			// 已通過該大關的最後一關
			int smallMapID = mapButtons[i].smallMapID;
			if (smallMapID >= 0 && smallMapID < SmallMapMenuManager.chapterFinalStages.Length)
				mapButtons[i].SetOverTakeTate(PlayerData.passedStage >= SmallMapMenuManager.chapterFinalStages[smallMapID]);
		}
		if (mapMover != null)
			mapMover.endMoveEvent = EndMoveEvent;

		// 角色從目前的大關出發，新開啟大關時走到新的大關
		BigMapButton startButton = FindMapButton(curSmallMapID);
		// The mover is placed before a chapter is selected, so the walk starts from the current
		// chapter.
		if (startButton != null && mapMover != null && startButton.targetNode != null)
			mapMover.transform.position = startButton.targetNode.Position;
		if (LevelLoader.instance != null && LevelLoader.instance.needUnlockNewBigMap)
		{
			// The flag is cleared so the walk to a newly unlocked chapter happens only once; a
			// locked or missing next chapter keeps the current one selected.
			LevelLoader.instance.needUnlockNewBigMap = false;
			BigMapButton newButton = FindMapButton(curSmallMapID + 1);
			if (newButton != null && !newButton.IsLocked)
				startButton = newButton;
		}
		if (startButton != null)
			startButton.set_Selected();

		if (LevelLoader.instance != null)
		{
			LevelLoader.instance.LoadingValue = 1.0f;
			LevelLoader.instance.loading.Hide(true);
		}
	}

	/// <summary>
	/// 隊長的模型交給大地圖角色
	/// </summary>
	void SetCharacter()
	{
		MenuDataCenter dataCenter = MenuDataCenter.instance;
		if (charController == null || dataCenter == null || dataCenter.characterBuilder == null || dataCenter.CharacterInfo == null)
			return;
		int infoIndex = dataCenter.FirstTeamMemberInfoIndex;
		// With index -1 the map character gets no model.
		if (infoIndex == -1)
			return;
		menuCharacter = dataCenter.characterBuilder.Build(dataCenter.CharacterInfo[infoIndex].ModelID, charController.transform);
		charController.SetCharacter(menuCharacter);
	}

	BigMapButton FindMapButton(int smallMapID)
	{
		for (int i = 0; i < mapButtons.Length; i++)
		{
			if (mapButtons[i].smallMapID == smallMapID)
				return mapButtons[i];
		}
		return null;
	}

	/// <summary>
	/// 選擇大關：角色沿著路徑走過去
	/// </summary>
	void SelectMapEvent(BigMapButton mapButton)
	{
		curMapButton = mapButton;
		if (mapMover != null && mapButton.targetNode != null)
		{
			mapMover.finalNode = mapButton.targetNode;
			mapMover.enabled = true;
		}
	}

	void EndMoveEvent()
	{
		// menuCharacter is null when SetCharacter returned early, and then no idle animation is
		// played.
		if (menuCharacter != null)
			menuCharacter.Play(MenuCharController.MenuCharAni.Idle);
	}

	/// <summary>
	/// 再點一次已開啟的大關：進入它的小地圖
	/// </summary>
	void GoSmallMapEvent()
	{
		if (curMapButton == null)
			return;
		// curSmallMapID is static, so the next big map load starts the mover at this chapter.
		curSmallMapID = curMapButton.smallMapID;
		LevelLoader.instance.needEnterBigmap = false;
		LevelLoader.instance.Load_SmallmapMenu(curSmallMapID);
	}
}
