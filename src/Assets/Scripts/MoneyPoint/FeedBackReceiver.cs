/*
 * Singleton bridge between the in-app purchase binding and the game. PurchaseMoneyPoint records
 * which money point is being bought and whether the request came from a menu. Each purchase event
 * becomes a result code that Answer routes: store purchases go to MoneyStore, a product bought
 * from the open battle revive window goes back to that window, and every other purchase is routed
 * by product number to the window, button or static flag waiting for it.
 */
using UnityEngine;

/// <summary>
/// 付費點的購買與回報：
/// 付費點交給付費商店(VersionControl.iapMarket 的 IABBindingFactory.BindingClass)購買，
/// 收到結果後交給等待的程式(等待的旗標：0 付費成功, 1 失敗, 2 取消；或視窗的成功/失敗/取消方法)。
/// 商店(MoneyStore)自己購買的結果也由這裡轉交(Ver_MoneyPointNow == -1)。
/// 付費點：0, 7~10 金幣包, 1 原地復活, 2 冷卻時間減半, 3 開啟小地圖, 4 金額翻倍, 5 解鎖神模式, 6 開啟大地圖
/// </summary>
public class FeedBackReceiver
{
	/// <summary>目前購買中的付費點，-1 表示商店(MoneyStore)的購買</summary>
	public static int Ver_MoneyPointNow = -1;

	/// <summary>
	/// The instance is created on first use of the class, and that runs the constructor, so the
	/// binding events are subscribed exactly once.
	/// </summary>
	public static readonly FeedBackReceiver instance = new FeedBackReceiver();

	//購買時是否從選單(不是戰鬥中的視窗)
	private bool curFromMenu;

	private FeedBackReceiver()
	{
		IABBindingFactory.BindingClass.requestProductSucceededEvent += RequestProductSucceeded;
		IABBindingFactory.BindingClass.requestProductFailedEvent += RequestProductFailed;
		IABBindingFactory.BindingClass.purchaseSucceededEvent += PurchaseSucceeded;
		IABBindingFactory.BindingClass.purchaseFailedEvent += PurchaseFailed;
		IABBindingFactory.BindingClass.purchaseCancelledEvent += PurchaseCancelled;
	}

	public void PurchaseMoneyPoint(int product, bool fromMenu)
	{
		Ver_MoneyPointNow = product;
		curFromMenu = fromMenu;
		// The store product id is the number appended to "MoneyPoint", so product 4 becomes
		// "MoneyPoint4".
		IABBindingFactory.BindingClass.purchaseProduct("MoneyPoint" + product);
	}

	//只有商店會要求商品資料
	private void RequestProductSucceeded(string productIDs)
	{
		MoneyStore.Instance.RequestProductSuccessedEvent();
	}

	private void RequestProductFailed(string productIDs)
	{
		MoneyStore.Instance.RequestProductFailedEvent();
	}

	private void PurchaseSucceeded(string productID)
	{
		Answer(0);
	}

	private void PurchaseFailed(string productID)
	{
		Answer(1);
	}

	private void PurchaseCancelled(string productID)
	{
		Answer(2);
	}

	//0 付費成功, 1 失敗, 2 取消
	private void Answer(int result)
	{
		int product = Ver_MoneyPointNow;
		// The slot is cleared before routing, so any purchase event that arrives without a new
		// PurchaseMoneyPoint call is treated as a store purchase.
		Ver_MoneyPointNow = -1;

		if (product < 0)
		{
			//商店的購買
			if (result == 0)
				MoneyStore.Instance.PurchaseSuccessfulEvent();
			else if (result == 1)
				MoneyStore.Instance.PurchaseFailedEvent();
			else
				MoneyStore.Instance.PurchaseCanceledEvent();
			return;
		}

		//戰鬥中角色死亡的視窗：原地復活，或額外付費點(ExtraCP)
		if (!curFromMenu && IsOpen(GUIHeroRevive.instance))
		{
			// This is checked before the product switch. While the revive window is open in
			// battle, product 1 settles the revive and any other product settles the extra
			// purchase offer; failure and cancel both take the failure path.
			GUIHeroRevive heroRevive = GUIHeroRevive.instance;
			if (product == 1)
			{
				if (result == 0)
					heroRevive.buttonRevived.showActive();
				else
					heroRevive.buttonReviveFailure.RevivePaidFailure();
			}
			else
			{
				if (result == 0)
					heroRevive.buttonExtraCPConfirm.showActive();
				else
					heroRevive.buttonExtraCPFailure.ExtraCPFailure();
			}
			return;
		}

		switch (product)
		{
		case 0:
		case 7:
		case 8:
		case 9:
		case 10:
			//金幣包：戰鬥暫停中的視窗，或選單等待的旗標(主選單、強化)
			if (!curFromMenu && IsOpen(GUIExtraPauseCPBuyGold.instance))
			{
				ButtonExConfirmBuyGold buyGold = GUIExtraPauseCPBuyGold.instance.buttonexconfirmbuygold;
				if (result == 0)
					buyGold.ExBuyGoldSuccess();
				else if (result == 1)
					buyGold.ExBuyGoldFail();
				else
					buyGold.ExBuyGoldCancel();
			}
			else
			{
				// Both flags receive the raw code (0 paid, 1 failed, 2 cancelled).
				MainMenuHintChecker.isGotPackage = result;
				HeroInfoWithPlusMenu.isPaid = result;
			}
			break;
		case 2:
			//冷卻時間減半
			if (result == 0)
				GUIColdTimeHalf.instance.buttonCDTime.showActive();
			else
				GUIColdTimeHalf.instance.buttonFailure.PaidFailure();
			break;
		case 3:
			// Small map and big map purchases only leave the result code in a static flag.
			SmallMapButton.isPaid_SmallMap = result;
			break;
		case 4:
			//金額翻倍
			if (curFromMenu)
			{
				if (result == 0)
					DoubleGoldOpen.instance.OpenDoubleFlagByItemMall();
				else if (result == 1)
					DoubleGoldOpen.instance.DoubleGoldPaidFailure();
				else
					DoubleGoldOpen.instance.DoubleGoldPaidCancel();
			}
			else
			{
				ButtonExConfirmDoubleGold doubleGold = GUIExtraPauseCPDoubleGold.instance.buttonexconfirmdoublegold;
				if (result == 0)
					doubleGold.ExDoubleGoldSuccess();
				else if (result == 1)
					doubleGold.ExDoubleGoldFail();
				else
					doubleGold.ExDoubleGoldCancel();
			}
			break;
		// From a menu, the unlock window takes the result when it is open, and otherwise the skill
		// scene's unlock button takes it. Purchases made outside menus go to the battle pause
		// window.
		case 5:
			//解鎖神模式：主選單、技能選單，或戰鬥暫停中的視窗
			if (curFromMenu && IsOpen(UnLockGodMode.instance))
			{
				if (result == 0)
					UnLockGodMode.instance.UnLockGodModeByItemMall();
				else if (result == 1)
					UnLockGodMode.instance.UnLockGodModePaidFailure();
				else
					UnLockGodMode.instance.UnLockGodModePaidCancel();
			}
			else if (curFromMenu)
			{
				if (result == 0)
					ButtonUnLockGodMode.instance.UnLockGodModeButton();
				else if (result == 1)
					ButtonUnLockGodMode.instance.UnLockGodModePaidFailure_SkillScene();
				else
					ButtonUnLockGodMode.instance.UnLockGodModePaidCancel_SkillScene();
			}
			else
			{
				ButtonExConfirmUnLockGod unLockGod = GUIExtraPauseCPUnLockGod.instance.buttonexconfirmunlockgod;
				if (result == 0)
					unLockGod.ExUnLockGodSuccess();
				else if (result == 1)
					unLockGod.ExUnLockGodFail();
				else
					unLockGod.ExUnLockGodCancel();
			}
			break;
		case 6:
			MapIconButton.isPaid_BigMap = result;
			break;
		}
	}

	private static bool IsOpen(Component window)
	{
		// activeInHierarchy is false when the window or any of its parents is inactive, so a
		// window under a hidden parent counts as closed.
		return window != null && window.gameObject.activeInHierarchy;
	}
}
