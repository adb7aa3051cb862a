/*
 * Base for menu screens. Start waits frame by frame until the shared MenuDataCenter exists and has
 * finished loading. It then runs the two subclass setup hooks, hooks the menu's switch button to
 * RefreshDataInMenu, waits one more frame and sets IsFinishInitialize. Subclasses opt into
 * character events through LinkCharacterMenuEvent and LinkCharacterSelecting, and OnDestroy
 * removes every handler this class can add.
 */
using UnityEngine;
using System.Collections;

// 選單的基底
// 找到常駐的 MenuDataCenter，等它的資料建好後，把角色放進角色目錄，初始化選單，然後標記初始化完成
public class MenuManager : MonoBehaviour
{
	// 選單共用的資料（由 MenuDataCenter.instance 取得）
	[HideInInspector]
	public MenuDataCenter menuDataCenter;
	// 選角色的捲軸目錄（沒有角色的選單不用設定）
	public CharacterMenu characterMenu;
	// 切換到此選單的按鈕，選到它時刷新選單資料
	public SubMenuIcon menuChangeButton;
	
	private bool booFinishInitialize = false;
	
	public bool IsFinishInitialize
	{
		get { return booFinishInitialize; }
	}
	
	#region MonoBehaviour
	//處理離開選單，子類別在此存檔與清除暫存資料
	protected virtual void OnDisable()
	{
	}
	
	private void OnDestroy()
	{
		// MenuDataCenter 跨場景常駐，選單消失時要把事件拿掉
		if(menuDataCenter != null)
		{
			// Removing a handler that was never added leaves the event unchanged, so this also
			// runs for subclasses that never called LinkCharacterMenuEvent.
			menuDataCenter.addCharacterEvent -= Add_CharacterEvent;
		}
		if(characterMenu != null)
		{
			characterMenu.updateSelecting -= UpdateCharacterSelecting;
		}
		if(menuChangeButton != null)
		{
			menuChangeButton.selectingEvent -= RefreshDataInMenu;
		}
		menuDataCenter = null;
	}
	
	private IEnumerator Start()
	{
		// 至少等一個畫格，讓選單上其他元件的 Start 都先跑完
		do
		{
			yield return 0;
			
			if(menuDataCenter == null)
			{
				menuDataCenter = MenuDataCenter.instance;
			}
		}
		while(menuDataCenter == null || !menuDataCenter.LoadDataCompelet);
		
		// Characters are put into the list before InitailzeCustomData, so custom data setup can
		// already see them.
		CharacterToMenuOnStart();
		InitailzeCustomData();
		
		if(menuChangeButton != null)
		{
			menuChangeButton.selectingEvent += RefreshDataInMenu;
		}
		
		// 再等一個畫格：角色目錄在它的 Update 回報目前選取的角色 (LinkCharacterSelecting)，
		// 之後才算初始化完成，切到此選單時 (RefreshDataInMenu) 才取得到目前的角色
		yield return 0;
		
		booFinishInitialize = true;
		
		// 選單場景不會自動關掉讀取畫面（LoadMenuScene），選單初始化完成後由選單關掉
		if(LevelLoader.instance != null)
		{
			LevelLoader.instance.LoadingValue = 1.0f;
			LevelLoader.instance.loading.Hide(true);
		}
	}
	#endregion
	
	#region virtual function
	//初始化選單上的資料
	protected virtual void InitailzeCustomData()
	{
	}
	
	//將角色物件添加進此選單的角色目錄
	protected virtual void CharacterToMenuOnStart()
	{
	}
	
	//角色目錄的選取改變時呼叫
	protected virtual void UpdateCharacterSelecting()
	{
	}
	
	//其他選單買了新角色時呼叫，預設加進此選單的角色目錄
	protected virtual void Add_CharacterEvent(int infoIndex)
	{
		// Needs characterMenu to be assigned; infoIndex is an index into
		// MenuDataCenter.CharacterInfo.
		characterMenu.Add_Character(menuDataCenter.CharacterInfo[infoIndex]);
	}
	
	//切換到此選單時（或外部要求時）刷新選單上的資料
	public virtual void RefreshDataInMenu()
	{
	}
	#endregion
	
	//接收 MenuDataCenter 的新增角色事件
	protected void LinkCharacterMenuEvent()
	{
		// menuDataCenter is filled in Start's wait loop, so call this from one of the Start hooks,
		// when it is already set.
		menuDataCenter.addCharacterEvent += Add_CharacterEvent;
	}
	
	//接收角色目錄的選取事件，下一次目錄更新時會回報目前選取的角色
	protected void LinkCharacterSelecting()
	{
		characterMenu.updateSelecting += UpdateCharacterSelecting;
		characterMenu.ResetSelecting();
	}
}
