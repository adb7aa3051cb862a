/*
 * A map-stage button that takes its lock and icon overlays from the stage table and the player's
 * progress. The first tap selects it and raises selectedEvent. Tapping the button again enters
 * battle when the stage is unlocked; otherwise it may show a yes/no prompt that leads to a
 * purchase. The purchase answer arrives through the static isPaid_SmallMap, which
 * WaitForPaid_SmallMap polls every frame.
 */
using UnityEngine;
using System.Collections;

public class SmallMapButton : MapIconButton {
	public enum MapType : int {
		usualMap = 0,
		bossMap  = 1,
		treasureMap = 2,
	}
	public static int isPaid_SmallMap = -1;

	public delegate void SelectedEvent(SmallMapButton smallMapButton);
	public SelectedEvent selectedEvent;
	public int dataID;
	public int money;
	public string mapName;
	public MapType mapType;
	
	protected override void OnDestroy() {
		base.OnDestroy();
		selectedEvent = null;
	}

	public override void set_Selected() {
		// A tap on an already selected button does not select it again; it acts instead.
		if (IsSelecting()) {
			if (!IsLocked && goBattleEvent != null) {
				goBattleEvent(); //已經開啟關主線關卡直接進入
			} else {
				if (VersionControl.Ver_OpenSmallMap) {//判斷小地圖功能可行性
					// A locked stage whose ID is listed by IsHideStage gets no prompt.
					if (IsLocked && IsHideStage(dataID)) {
						return;
					}
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(223), MessageWindowType.YesNo, ConnectSmallMapStore); //有訊息框
				}
			}
			return;
		}
		base.set_Selected();
		MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);
		if (selectedEvent != null) {
			selectedEvent(this);
		}
	}

	public override void SetMapState() {
		StageType stageType = StageTypeTable.get_StageType(dataID);
		if (stageType != null) {		
			mapType = (MapType)stageType.mapType;
			neededMapID = stageType.neededMapID;
			money = stageType.money;
		}

		// A hidden stage unlocks by its own passed flag. Other stages compare
		// PlayerData.passedStage with neededMapID; for example, passedStage 5 locks any stage
		// needing 6.
		if (SmallMapMenuManager.IsHidenStage(neededMapID)) {
			if (!SmallMapMenuManager.IsPassedHiddenStage(neededMapID)) {
				booLockState = true;
			}
		} else {
			if (PlayerData.passedStage < neededMapID) {
				booLockState = true;
			}
		}

		if (booLockState) 
		{
			properties.Hide(PropertySprite.IconProperty.lockedState, false);
		} else {
			if (mapType == MapType.treasureMap) {
				properties.Hide(PropertySprite.IconProperty.treasureMap, false);
				if (SmallMapMenuManager.IsPassedHiddenStage(dataID)) {//判現在在小地圖幾號
					properties.Hide(PropertySprite.IconProperty.checkedState, false);
				}
			} else {
				if (mapType == MapType.bossMap) {
					properties.Hide(PropertySprite.IconProperty.bossMap, false);
				}
				if (PlayerData.passedStage > neededMapID) {
					properties.Hide(PropertySprite.IconProperty.checkedState, false);
				} else {
					// Otherwise the button selects itself, which also plays the click sound and
					// raises selectedEvent. For an ordinary stage, this is the one whose
					// neededMapID equals passedStage.
					if (!IsSelecting()) {
						set_Selected();
					}
				}
			}
		}
	}

	public void ConnectSmallMapStore() {
		FeedBackReceiver.instance.PurchaseMoneyPoint(3, true); //傳送是否付費
		StartCoroutine(WaitForPaid_SmallMap());
	}

	IEnumerator WaitForPaid_SmallMap() {
		// -1 means no answer yet. Each handled answer resets the value to -1, so the next purchase
		// waits again. A value of 3 or more ends the wait with no branch taken and stays set.
		while (isPaid_SmallMap < 0) {
			yield return new WaitForEndOfFrame();
		}
		if (isPaid_SmallMap == 0)//付費
		{ 
			UseItemMallOpenAllPoints();
			isPaid_SmallMap = -1;
		} else if (isPaid_SmallMap == 1) {
			MessageBox.Instance.AddMessage(TextTable.get_UITextByID(105), MessageWindowType.OK);
			isPaid_SmallMap = -1;
		} else if (isPaid_SmallMap == 2) {
			MessageBox.Instance.RemoveCurrentContent();
			isPaid_SmallMap = -1;
		}
	}
	public bool IsHideStage(int NowStage) 
	{
		// True only for these seven stage IDs.
		if(NowStage == 206 || 
			 NowStage == 408 || 
			 NowStage == 608 || 
			 NowStage == 808 || 						
			 NowStage == 809 ||						
			 NowStage == 908 || 						
			 NowStage == 909 ) 
		{
			return true;	
		} 
		else 
		{
			return false;
		}
	}
}
