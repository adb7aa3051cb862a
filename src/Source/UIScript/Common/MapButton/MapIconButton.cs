/*
 * Map button that locks itself when PlayerData.passedStage is below neededMapID and offers ways to
 * unlock the next big stage. Stage IDs are split with / 100 into a big stage and a sub-stage.
 * CheckCanOpenNextStage tests that the player is exactly one big stage short and starts a
 * purchase. WaitForPaid_BigMap then polls the static isPaid_BigMap until OpenNextStage or a
 * message runs. UseItemMallOpenNextStage does the same test but unlocks at once without a
 * purchase.
 */
using UnityEngine;
using System.Collections;

public class MapIconButton : SelectableIconButton {

	public delegate void GoBattleEvent();
	
	public GoBattleEvent goBattleEvent;
	
	public int neededMapID;
	
	protected bool booLockState = false;
	public bool  IsLocked { get { return booLockState; } }
	
	public int infoTextID = 90101;
	
	/// <summary>
	/// Both branches only ever set the lock; nothing here clears booLockState. Hide(lockedState,
	/// false) shows the lock sprite.
	/// </summary>
	public virtual void SetMapState()
	{
		if(PlayerData.passedStage < neededMapID)
		{
			booLockState = true;
			properties.Hide(PropertySprite.IconProperty.lockedState,false);	
		}
		
		if(VersionControl.Use50MBVersion && neededMapID >= 205)
		{
			booLockState = true;
			properties.Hide(PropertySprite.IconProperty.lockedState,false);
		}
	}
	
	/// <summary>
	/// Purchase result polled by WaitForPaid_BigMap: -1 means pending, and 0, 1 and 2 pick the
	/// outcomes handled there. Because the field is static, every map button shares it.
	/// </summary>
	public static int isPaid_BigMap = -1;

	public void UseItemMallOpenNextStage()
	{
		// Example: neededMapID 305 gives 305 / 100 + 1 = 4, the big stage after the button's own.
		int AskMaxCanOpenStage = neededMapID / 100 + 1;//需要解開到第幾大關
		int tempNowMaxOpenStageID = 0;//當前最大可打的關卡
		
		// passedStage 0 counts as big stage 1. Otherwise the big stage is passedStage / 100, plus
		// one when that stage's final sub-stage has been reached.
		if(PlayerData.passedStage != 0)
		{
			tempNowMaxOpenStageID = PlayerData.passedStage / 100;
			
			if(SmallMapMenuManager.IsSubFinalStage(PlayerData.passedStage))
			{
				tempNowMaxOpenStageID++;
			}
		} else {
			tempNowMaxOpenStageID = 1;
		}
		
		// Example: passedStage 210 gives 2, or 3 if IsSubFinalStage(210). With 3, 3 + 1 == 4
		// matches neededMapID 305. Any other gap shows the refusal text instead.
		if(tempNowMaxOpenStageID + 1 == AskMaxCanOpenStage)
		{
			//開啟此關
			if(BigMapMenuManager.checkNowStageAllOpen(PlayerData.passedStage))
			{
				// Overwrites passedStage with the ID returned for the target big stage, then
				// clears the lock flag and hides the lock sprite.
				PlayerData.passedStage = BigMapMenuManager.getNextStageIDForItemMall(AskMaxCanOpenStage);
				
				booLockState = false;
				properties.Hide(PropertySprite.IconProperty.lockedState,true);
				
				MessageBox.Instance.AddMessage(TextTable.get_UITextByID(227), MessageWindowType.OK, null, null);
			}
			else
			{
				if(VersionControl.ShowTordaVexVersion)
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(243), MessageWindowType.OK, null, null);
				}
				else
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(225), MessageWindowType.OK, null, null);
				}
			}			
		}
		else
		{
			if(VersionControl.ShowTordaVexVersion)
			{
				MessageBox.Instance.AddMessage(TextTable.get_UITextByID(243), MessageWindowType.OK, null, null);
			}
			else
			{
				MessageBox.Instance.AddMessage(TextTable.get_UITextByID(225), MessageWindowType.OK, null, null);
			}
		}
	}

	/// <summary>
	/// Same eligibility test as UseItemMallOpenNextStage, but success leads to the store purchase
	/// rather than an immediate unlock.
	/// </summary>
	public void CheckCanOpenNextStage()
	{
		int AskMaxCanOpenStage = neededMapID / 100 + 1;//需要解開到第幾大關
		int tempNowMaxOpenStageID = 0;//當前最大可打的關卡
		
		if(PlayerData.passedStage != 0)
		{
			tempNowMaxOpenStageID = PlayerData.passedStage / 100;
			
			if(SmallMapMenuManager.IsSubFinalStage(PlayerData.passedStage))
			{
				tempNowMaxOpenStageID++;
			}
		} else {
			tempNowMaxOpenStageID = 1;
		}
		
		if(tempNowMaxOpenStageID + 1 == AskMaxCanOpenStage)
		{
			//開啟此關
			if(BigMapMenuManager.checkNowStageAllOpen(PlayerData.passedStage))
			{
				ConnectBigMapStore();
			}
			else
			{
				if(VersionControl.ShowTordaVexVersion)
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(243), MessageWindowType.OK, null, null);
				}
				else
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(225), MessageWindowType.OK, null, null);
				}
			}			
		}
		else
		{
			if(VersionControl.ShowTordaVexVersion)
			{
				MessageBox.Instance.AddMessage(TextTable.get_UITextByID(243), MessageWindowType.OK, null, null);
			}
			else
			{
				MessageBox.Instance.AddMessage(TextTable.get_UITextByID(225), MessageWindowType.OK, null, null);
			}
		}
	}

	public void ConnectBigMapStore()
	{
		// Requests the purchase, then starts the coroutine that waits for isPaid_BigMap to change
		// from -1.
		FeedBackReceiver.instance.PurchaseMoneyPoint(6,true);
		
		StartCoroutine(WaitForPaid_BigMap());
	}
	
	/// <summary>
	/// Checks at the end of each frame. Result 0 unlocks through OpenNextStage, 1 shows text 105,
	/// and 2 removes the current message box content. Each of these resets the flag to -1 so a
	/// later purchase waits again. Any other non-negative value ends the coroutine without a reset.
	/// </summary>
	IEnumerator WaitForPaid_BigMap()
	{
		//等待儲值結果
		while(isPaid_BigMap < 0)
		{
			yield return new WaitForEndOfFrame();
		}
		
		if(isPaid_BigMap == 0)
		{
			OpenNextStage();
			isPaid_BigMap = -1;
		}
		else if(isPaid_BigMap == 1)
		{
			MessageBox.Instance.AddMessage(TextTable.get_UITextByID(105), MessageWindowType.OK, null, null);
			isPaid_BigMap = -1;
		}
		else if(isPaid_BigMap == 2)
		{
			MessageBox.Instance.RemoveCurrentContent();
			isPaid_BigMap = -1;
		}
	}

	/// <summary>
	/// Unlocks without any check of its own, because callers do the eligibility test. With Muneris
	/// on, unlocking big stage 2 also reports an app event.
	/// </summary>
	public void OpenNextStage()
	{
		int AskMaxCanOpenStage = neededMapID / 100 + 1;//需要解開到第幾大關
		
		PlayerData.passedStage = BigMapMenuManager.getNextStageIDForItemMall(AskMaxCanOpenStage);
		
		booLockState = false;
		properties.Hide(PropertySprite.IconProperty.lockedState, true);
		
		if(VersionControl.UseMuneris)
		{
			if(AskMaxCanOpenStage == 2)
			{
				Muneris.AppEvent.AppEvents.Report("FinishedStage1-5");
			}
		}
		
		MessageBox.Instance.AddMessage(TextTable.get_UITextByID(227), MessageWindowType.OK, null, null);
	}
	
	public void UseItemMallOpenAllPoints()//使用道具商店解鎖小關
	{
		// The report uses passedStage before it is overwritten below, and fires only when it is
		// under 103.
		if(VersionControl.UseMuneris)
		{
			if(PlayerData.passedStage < 103)
			{
				Muneris.AppEvent.AppEvents.Report("FinishedStage1-3");
			}
		}
		
		// Uses the button's own big stage, so 305 gives 3, not the next one as OpenNextStage does.
		// The OK button of the message then runs ReloadSmallMapAllPoints.
		int bigStageID = neededMapID / 100;
		PlayerData.passedStage = BigMapMenuManager.getNextStageIDForItemMall(bigStageID);
		
		MessageBox.Instance.AddMessage(TextTable.get_UITextByID(224), MessageWindowType.OK, ReloadSmallMapAllPoints, null);
	}
	
	public void ReloadSmallMapAllPoints()
	{
		// Reloads the small map for BigMapMenuManager.curSmallMapID so its points reflect the new
		// passedStage.
		LevelLoader.instance.Load_SmallmapMenuForItemMall(BigMapMenuManager.curSmallMapID);//Reload SmallMap About Points
	}
}
