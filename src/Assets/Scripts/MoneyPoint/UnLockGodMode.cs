/*
 * God-mode unlock button that is hidden unless Ver_UnlockGodMode is set, and otherwise shows the
 * closed-and-locked or open images according to PlayerData.UnLockGodModeFlag. Pressing it when
 * already unlocked shows a message. Otherwise it opens the exchange GUI in the picture version, or
 * asks Yes/No before starting purchase 5 through FeedBackReceiver. Start also publishes the static
 * instance.
 */
using UnityEngine;

public class UnLockGodMode : MonoBehaviour {
	
	public static UnLockGodMode instance = null;

	public GameObject Unlockgodmodeimgclose;
	public GameObject Unlockgodmodeimgopen;
	public GameObject Unlockgodmodeimglock;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		if(VersionControl.Ver_UnlockGodMode){
			//有要顯示
			this.gameObject.SetActive(true);
			if(PlayerData.UnLockGodModeFlag){
				Unlockgodmodeimgclose.SetActive(false);
				Unlockgodmodeimgopen.SetActive(true);
				Unlockgodmodeimglock.SetActive(false);
			}else{
				Unlockgodmodeimgclose.SetActive(true);
				Unlockgodmodeimgopen.SetActive(false);
				Unlockgodmodeimglock.SetActive(true);
			}
		}else{
			this.gameObject.SetActive(false);
		}
	}
	
	public void OnRelease()
	{
		if(PlayerData.UnLockGodModeFlag)
		{
			//已經是解鎖狀態
			MessageBox.Instance.AddMessage(TextTable.get_UITextByID(220), MessageWindowType.OK, null, null, MessageBox.DEFAULTID, MessageBoxStyleID.BATTLEOUT_CONTENT);
		}else{
				if(VersionControl.UsePictureVer){
					GUIMainMenuControl.ShowGUI((int)GUIMainMenu.GUIType.MainMenu_to_Exchange);
				}else{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(218), MessageWindowType.YesNo, ConnectUnLockGodModeStore, null, MessageBox.DEFAULTID, MessageBoxStyleID.BATTLEOUT_CONTENT);
				}
		}
	}
	
	/// <summary>
	/// Unlocks through ButtonUnLockGodMode and switches to the open image only when not yet
	/// unlocked, so repeat calls change nothing.
	/// </summary>
	public void UnLockGodModeByItemMall()
	{
		if(!PlayerData.UnLockGodModeFlag)
		{
			ButtonUnLockGodMode.UnLockGodMode();
			Unlockgodmodeimgclose.SetActive(false);
			Unlockgodmodeimgopen.SetActive(true);
			Unlockgodmodeimglock.SetActive(false);
		}else{
			return;
		}
		
	}
	
	
	public void ConnectUnLockGodModeStore()
	{
			FeedBackReceiver.instance.PurchaseMoneyPoint(5,true);
	}
	
	/// <summary>
	/// Failure shows message 105; cancel only removes the current message box content.
	/// </summary>
	public void UnLockGodModePaidFailure()
	{
		MessageBox.Instance.AddMessage(TextTable.get_UITextByID(105), MessageWindowType.OK, null, null, MessageBox.DEFAULTID, MessageBoxStyleID.BATTLEOUT_CONTENT);
	}
	
	public void UnLockGodModePaidCancel()
	{
		MessageBox.Instance.RemoveCurrentContent();
	}
}
