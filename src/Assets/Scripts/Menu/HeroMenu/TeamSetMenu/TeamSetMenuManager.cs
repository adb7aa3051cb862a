/*
 * Runs the team setup page: each TeamDropTarget is one team position that shows a character's
 * model, level text and icon, and TeamSetMenuManager holds these positions plus a list of bought
 * characters that are not in the team. Putting a character into a position builds its model and
 * then calls AddMemberData, which sets TeamState, writes menuDataCenter.teamInfoIndex, removes the
 * character from the list and recomputes whether members may leave. Removal reverses this through
 * RemoveMemberData. teamInfoIndex is the shared record, with -1 marking an empty position.
 */
using UnityEngine;

public class TeamDropTarget : MonoBehaviour
{
	public LeaveTeamButton teamButton;

	[HideInInspector]
	public CharacterDataAdapter curCharacterInfo;

	public HeroStage heroStage;
	public SpriteText lvText;
	public CharacterIcon characterIcon;

	public int teamOrder;
	private TeamSetMenuManager teamSetMenuManager;

	/// <summary>
	/// -1 when the position is empty, matching the empty marker in teamInfoIndex.
	/// </summary>
	public int CurCharInfoIndex
	{
		get
		{
			if (curCharacterInfo == null)
				return -1;
			return curCharacterInfo.infoIndex;
		}
	}
	public bool IsEmpty { get { return curCharacterInfo == null; } }
	/// <summary>
	/// Model ID currently on the stage; -1 means none, and DeleteCurCharacterModel resets it to -1.
	/// </summary>
	private int intCurModelID = -1;

	/// <summary>
	/// Set by CheckEnableSubTeamMember on every position; when true, sub_Character only shows a
	/// message.
	/// </summary>
	private bool booStopSubTeam;
	public bool StopSubTeam { get { return booStopSubTeam; } set { booStopSubTeam = value; } }

	private void OnDisable()
	{
		curCharacterInfo = null;
	}

	// 設定Component
	public void Initialize(TeamSetMenuManager _teamSetMenuManager)
	{
		teamSetMenuManager = _teamSetMenuManager;
		heroStage.Initialize(teamSetMenuManager.CharBuilder);

		if (lvText != null)
			lvText.Hide(true);

		// Tapping the character icon in this position removes the character from the team.
		characterIcon.characterSelectedEvent = sub_CharacterEvent;
		characterIcon.Hide(true);

		if (teamButton != null)
			teamButton.Initialize(this);
	}

	// 加入角色 由切換角色的按鈕呼叫
	public void add_Character()
	{
		add_Character(teamSetMenuManager.CurCharacter);
	}

	// 提供公開方法 產生指定角色模型
	public void add_Character(CharacterDataAdapter characterInfo)
	{
		// A null character is ignored and no team data changes.
		if (characterInfo == null)
			return;

		curCharacterInfo = characterInfo;

		characterIcon.Hide(false);
		characterIcon.SetCharacter(curCharacterInfo);

		BuildCharacterModel();
		UpdateLevelText();

		// Recorded last, under teamOrder as the index into teamInfoIndex, once the icon, model and
		// level are shown.
		teamSetMenuManager.AddMemberData(teamOrder, curCharacterInfo);
	}

	// 移除角色
	public void sub_Character()
	{
		// Removal is blocked with a message when the team is at its minimum size.
		if (booStopSubTeam)
		{
			MessageBox.Instance.AddMessage(TextTable.UITextByID[TEXT_ID.LEADER_CANNOT_LEAVE], MessageWindowType.OK, null, null, 2, 1);
			return;
		}

		// The model and team record are cleared before the local character is dropped, because
		// RemoveMemberData reads the index through teamOrder.
		if (!IsEmpty)
		{
			DeleteCurCharacterModel();
			teamSetMenuManager.RemoveMemberData(teamOrder);
			curCharacterInfo = null;
			if (lvText != null)
				lvText.Hide(true);

			characterIcon.Hide(true);
		}
	}

	// 移除角色
	public void sub_CharacterEvent(CharacterIcon _characterIcon)
	{
		sub_Character();
	}

	/* 角色模型的方法 */
	// 產生目前角色模型
	private void BuildCharacterModel()
	{
		if (curCharacterInfo == null)
			return;

		// 已經有同樣模型則跳過
		if (intCurModelID == curCharacterInfo.ModelID)
			return;

		DeleteCurCharacterModel();

		intCurModelID = curCharacterInfo.ModelID;
		heroStage.ChangeHero(intCurModelID);

		// 法師 雙手武器
		if (curCharacterInfo.characterData.classID == 2)
			heroStage.ChangeWeapon(curCharacterInfo.Get_WearingEquip(0), -1);
		// 弓箭
		else if (curCharacterInfo.characterData.classID == 9)
			heroStage.ChangeWeapon(curCharacterInfo.Get_WearingEquip(0), 0);
		else
			heroStage.ChangeWeapon(curCharacterInfo.Get_WearingEquip(0), 1);
	}

	// 更新武器（用於裝備更換後）
	public void UpdateWeapon()
	{
		if (curCharacterInfo != null)
		{
			// 法師 雙手武器
			if (curCharacterInfo.characterData.classID == 2)
				heroStage.ChangeWeapon(curCharacterInfo.Get_WearingEquip(0), -1);
			// 弓箭
			else if (curCharacterInfo.characterData.classID == 9)
				heroStage.ChangeWeapon(curCharacterInfo.Get_WearingEquip(0), 0);
			else
				heroStage.ChangeWeapon(curCharacterInfo.Get_WearingEquip(0), 1);

			// Sets the current hero's weapon particle delay to 1.0 after the weapon is swapped.
			heroStage.CurrentHero.SetWeaponParticleDelay(1.0f);
		}
	}

	// 提供外部呼叫的刪除目前角色模型
	public void DeleteCurCharacterModel()
	{
		heroStage.clear_Hero();
		intCurModelID = -1;
	}

	// 設定等級文字
	public void UpdateLevelText()
	{
		if (lvText != null && curCharacterInfo != null)
		{
			lvText.Hide(false);
			// Shows for example "LV12" for a level-12 character.
			lvText.Text = "LV" + curCharacterInfo.Level;
		}
	}

	// 更新角色資訊
	public void UpdateCharacter()
	{
		// The weapon is refreshed every time; the level text and a model rebuild run only with GM
		// commands enabled.
		UpdateWeapon();

		if (GMCommand.GMCommandEnabled)
		{
			UpdateLevelText();
			BuildCharacterModel();
		}
	}
}

public class TeamSetMenuManager : MenuManager
{
	/// <summary>
	/// With this many members or fewer, every position refuses removal.
	/// </summary>
	public const int MIN_MEMBER_NUM = 1;

	public LeaveTeamButton[] leaveTeamButtons;
	public TeamDropTarget[] dropTargets;

	private CharacterDataAdapter curCharacter;
	public CharacterDataAdapter CurCharacter { get { return curCharacter; } }

	public CharacterBuilder CharBuilder { get { return menuDataCenter.characterBuilder; } }

	// ==================================
	// 初始化
	protected override void InitailzeCustomData()
	{
		LinkCharacterMenuEvent();
		LinkCharacterSelecting();

		// Each character button in the list is given AddMemberToTeamEvent, so tapping it adds that
		// character to the first empty position.
		for (int idx = 0; idx < characterMenu.ButtonList.Count; idx++)
		{
			characterMenu.ButtonList[idx].characterSelectedEvent = AddMemberToTeamEvent;
		}

		if (LevelLoader.instance != null)
			LevelLoader.instance.LoadingValue += 0.3f;
	}

	public override void RefreshDataInMenu()
	{
		for (int idx = 0; idx < dropTargets.Length; idx++)
			dropTargets[idx].UpdateCharacter();
	}

	// 依照記錄 加入角色模型與清單
	protected override void CharacterToMenuOnStart()
	{
		// Positions are initialized first, because add_Character calls back into this manager and
		// uses its CharBuilder.
		for (int idx = 0; idx < dropTargets.Length; idx++)
		{
			dropTargets[idx].Initialize(this);
		}

		// 將已購買 且沒有被加入TeamSet的角色加入menu
		int characterDataIndex = 0;
		for (int idx = 0; idx < menuDataCenter.teamInfoIndex.Length; idx++)
		{
			characterDataIndex = menuDataCenter.teamInfoIndex[idx];
			if (characterDataIndex != -1)
			{
				// Saved team entry idx is placed into drop target idx; AddMemberData then sets
				// TeamState, which keeps these characters out of the list filled below.
				dropTargets[idx].add_Character(menuDataCenter.CharacterInfo[characterDataIndex]);
			}
		}

		foreach (CharacterDataAdapter character in menuDataCenter.CharacterInfo)
		{
			if (character.BoughtState && !character.TeamState)
				characterMenu.Add_Character(character);
		}
	}

	// 對不同角色有不同的反應 如購買等
	protected override void UpdateCharacterSelecting()
	{
		curCharacter = characterMenu.get_CurCharacterInfo();
	}

	// 呼叫下層Menu 在當前的characterList添加角色
	protected override void Add_CharacterEvent(int infoIndex)
	{
		// A newly added character fills the first empty team position; only when the team is full
		// does it go into the list.
		bool findEmptyTeam = false;

		for (int idx = 0; idx < dropTargets.Length; idx++)
		{
			if (dropTargets[idx].IsEmpty)
			{
				dropTargets[idx].add_Character(menuDataCenter.CharacterInfo[infoIndex]);
				findEmptyTeam = true;
				break;
			}
		}

		// 沒有空位時加入選單
		if (!findEmptyTeam && characterMenu != null)
		{
			characterMenu.Add_CharacterWithEvent(menuDataCenter.CharacterInfo[infoIndex], AddMemberToTeamEvent);
		}
	}

	// 檢查可否移除隊員
	private void CheckEnableSubTeamMember()
	{
		// Counts the filled entries in teamInfoIndex; for example, one member gives a count of 1,
		// which is at or below MIN_MEMBER_NUM and blocks removal on every position.
		int validMemberNum = 0;
		for (int idx = 0; idx < menuDataCenter.teamInfoIndex.Length; idx++)
		{
			if (menuDataCenter.teamInfoIndex[idx] != -1)
				validMemberNum++;
		}

		// 無法在有隊長的狀況下低於指定隊員數
		if (validMemberNum <= MIN_MEMBER_NUM)
		{
			for (int idx = 0; idx < dropTargets.Length; idx++)
				dropTargets[idx].StopSubTeam = true;
		}
		else
		{
			for (int idx = 0; idx < dropTargets.Length; idx++)
				dropTargets[idx].StopSubTeam = false;
		}
	}

	// ==================================
	// 加入團隊
	public void AddMemberToTeamEvent(CharacterIcon _characterIcon)
	{
		// Fills the first empty position; with a full team nothing happens.
		for (int idx = 0; idx < dropTargets.Length; idx++)
		{
			if (dropTargets[idx].IsEmpty)
			{
				dropTargets[idx].add_Character(_characterIcon.CharacterInfo);
				break;
			}
		}
	}

	// 加入隊員的角色資料
	public void AddMemberData(int dataIndex, CharacterDataAdapter characterInfo)
	{
		// The character is marked as in the team and recorded before leaving the list, then the
		// removal lock is recomputed for the new count.
		characterInfo.TeamState = true;
		menuDataCenter.teamInfoIndex[dataIndex] = characterInfo.infoIndex;
		characterMenu.RemoveCharacter(characterInfo);
		CheckEnableSubTeamMember();
	}

	// 移除隊員的角色資料
	public void RemoveMemberData(int dataIndex)
	{
		// The character index is read before the entry is cleared to -1, so that character can be
		// put back into the list.
		int characterDataIndex = menuDataCenter.teamInfoIndex[dataIndex];
		menuDataCenter.teamInfoIndex[dataIndex] = -1;
		menuDataCenter.CharacterInfo[characterDataIndex].TeamState = false;

		characterMenu.Add_CharacterWithEvent(menuDataCenter.CharacterInfo[characterDataIndex], AddMemberToTeamEvent);
		CheckEnableSubTeamMember();
	}
}
