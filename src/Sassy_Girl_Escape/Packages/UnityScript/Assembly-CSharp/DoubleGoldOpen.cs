/*
 * Drives the double-gold button. Start stores the static instance, shows or hides the button
 * according to VersionControl, and sets its closed, open and lock images from
 * PlayerData.GoldDoubleFlag. Releasing it opens the shop window or asks a yes/no question whose
 * yes path calls ConnectDoubleGoldStore. The remaining methods show the outcome messages.
 */
using UnityEngine;

public class DoubleGoldOpen : MonoBehaviour
{

	public static DoubleGoldOpen instance = null;

	void Start()
	{
		instance = this;

		//使用用途の切り替え
		if (VersionControl.Ver_DoubleGold)
		{
			this.gameObject.SetActive(true);
			// Already unlocked: show the open image and drop the lock.
			if (PlayerData.GoldDoubleFlag)
			{
				DoubleGoldImgClose.SetActive(false);
				DoubleGoldImgOpen.SetActive(true);
				DoubleGoldLockImg.SetActive(false);
			}
			else
			{
				DoubleGoldImgClose.SetActive(true);
				DoubleGoldImgOpen.SetActive(false);
				DoubleGoldLockImg.SetActive(true);
			}
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public void OnRelease()
	{
		// Once unlocked, a release only shows an OK message.
		if (PlayerData.GoldDoubleFlag == false)
		{
			if (VersionControl.UsePictureVer)//課金手続き
				GUIMainMenuControl.ShowGUI(GUIMainMenuControl.WindowID.ShopWindow);
			else
			{
				MessageBox.Instance.AddMessage(TextTable.get_UITextByID(215), MessageWindowType.YesNo, ConnectDoubleGoldStore);
			}
		}
		else
		{
			MessageBox.Instance.AddMessage(TextTable.get_UITextByID(217), MessageWindowType.OK);
		}
	}

	//アイテムウィンドウから呼び出す
	public void OpenDoubleFlagByItemMall()
	{
		// The guard keeps a repeat call from saving or messaging again.
		if (PlayerData.GoldDoubleFlag == false)
		{
			PlayerData.GoldDoubleFlag = true;

			DoubleGoldImgClose.SetActive(false);
			DoubleGoldImgOpen.SetActive(true);
			DoubleGoldLockImg.SetActive(false);

			MessageBox.Instance.AddMessage(TextTable.get_UITextByID(216), MessageWindowType.OK);

			// Saves after the flag changes so the unlock persists.
			PlayerData.SavePlayerData();
		}
	}

	public void ConnectDoubleGoldStore()// OK
	{
		FeedBackReceiver.instance.PurchaseMoneyPoint(4, true);//ジェム通知
	}

	//課金失敗
	public void DoubleGoldPaidFailure()
	{
		MessageBox.Instance.AddMessage(TextTable.get_UITextByID(105), MessageWindowType.OK);
	}

	//課金キャンセル
	public void DoubleGoldPaidCancel()
	{
		MessageBox.Instance.RemoveCurrentContent();
	}


	public GameObject DoubleGoldImgClose;
	public GameObject DoubleGoldImgOpen;
	public GameObject DoubleGoldLockImg;
}
