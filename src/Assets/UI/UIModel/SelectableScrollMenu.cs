/*
 * Tracks which scroll-list item is selected and calls updateSelecting when the selection moves to
 * a new item. Update polls CheckSelectingIndex every frame: the first selected item wins, and -1
 * means none and never triggers the callback. CharacterMenu keeps its own CharacterIcon list in
 * step with the scroll list and the selection controller. It reads selection from those buttons
 * and falls back to the first entry when nothing is selected. intLastSelectingIndex holds the last
 * reported index, and current-character queries and removal read it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Selectable scroll menu.
/// </summary>
public class SelectableScrollMenu : MonoBehaviour
{
	
	public delegate void UpdateSelecting();
	public UpdateSelecting updateSelecting;
	
	public SelectableIconButton iconPrefab;
	public UIScrollList uiScrollList;
	public SingleSelectionController selectionController;
	
	public const int DEFAULT_SELECTING_ID = 0;
	/// <summary>
	/// -1 means nothing has been reported yet. ResetSelecting restores it, so the callback fires
	/// again even for the same index.
	/// </summary>
	protected int intLastSelectingIndex = -1;
	protected int intSelectingIndex = -1;
	public int SelectingID { get { return intSelectingIndex;} }

	protected void OnDestroy()
	{
		updateSelecting = null;
	}
	
	void Awake()
	{
		if(iconPrefab == null)
		{
			Debug.LogWarning("iconPrefab == null");
		}
		
		if(uiScrollList == null)
		{
			uiScrollList = GetComponentInChildren<UIScrollList>();
			
			if(uiScrollList == null)
			{
				Debug.LogWarning("uiScrollList == null");
			}
		}
	}

	void Update()
	{
		CheckSelectingIndex();
		
		// Fires only on a change to a real index. A frame with nothing selected leaves the last
		// index untouched.
		if(intSelectingIndex != intLastSelectingIndex && intSelectingIndex != -1)
		{
			intLastSelectingIndex = intSelectingIndex;
			if( updateSelecting != null)
			{
				updateSelecting();
			}
		}
	}
	
	public virtual int CheckSelectingIndex()
	{
		intSelectingIndex = -1;
		for(int i=0; i< uiScrollList.Count; i++)
		{
			if(uiScrollList.GetItem(i).selected)
			{
				intSelectingIndex = i;
				break;
			}
		}
		
		return intSelectingIndex;
	}
	
	public void ResetSelecting()
	{
		intLastSelectingIndex = -1;
	}
	

} // end of class

/// <summary>
/// 讓捲軸列表可以選角色
/// </summary>
public class CharacterMenu : SelectableScrollMenu
{
	/// <summary>
	/// Entry i matches scroll-list item i, and Add_Character and RemoveCharacterAt change both at
	/// the same index.
	/// </summary>
	List<CharacterIcon> buttonList = new List<CharacterIcon>();
	public System.Collections.Generic.List<CharacterIcon> ButtonList { get { return buttonList;}}
	
	/// <summary>
	/// Acts only when nothing is selected. It sets both indices to 0 so Update sees no change, and
	/// it calls the callback itself, even when the list is empty.
	/// </summary>
	public void CheckDefaultSelection()
	{
		if(intSelectingIndex >= 0)
			return;

		intSelectingIndex = DEFAULT_SELECTING_ID;
		intLastSelectingIndex = intSelectingIndex;
		
		if(buttonList.Count > 0)
		{
			buttonList[intSelectingIndex].set_Selected();
		}
		
		if( updateSelecting != null)
		{
			updateSelecting();
		}
		
	}
	
	public override int CheckSelectingIndex()
	{
		intSelectingIndex = -1;
		for(int i=0; i< buttonList.Count; i++)
		{
			if( buttonList[i].IsSelecting())
			{
				intSelectingIndex = i;
				break;
			}
		}
		
		return intSelectingIndex;
	}
	
	/// <summary>
	/// Returns the last reported entry and selects the first one if none is selected. An empty list
	/// gives null.
	/// </summary>
	public CharacterDataAdapter get_CurCharacterInfo()
	{	
		if( buttonList.Count == 0)
		{
			return null;
		}
		
		CheckDefaultSelection();
		return buttonList[intLastSelectingIndex].CharacterInfo;
	}
	
	public void Add_Character( CharacterDataAdapter characterInfo)
	{
		CharacterIcon newButton = Instantiate(iconPrefab) as CharacterIcon;
		
		// Each icon is wrapped in a new "Container" object with a UIListItemContainer, and that
		// wrapper is what the scroll list receives.
		GameObject obj = new GameObject("Container", typeof(UIListItemContainer));
		newButton.transform.parent = obj.transform;
		
		if(newButton != null)
		{
			
			newButton.Initialize( characterInfo , selectionController);
			
			if(selectionController != null)
			{
				selectionController.Add_Button(newButton);
			}
					
			buttonList.Add(newButton);
			uiScrollList.AddItem(obj);
			
			CheckDefaultSelection();
		}
	}
	
	public void Add_CharacterWithEvent( CharacterDataAdapter characterInfo, CharacterIcon.CharacterSelectedEvent selectedEvent)
	{
		Add_Character(characterInfo);
	
		if(buttonList.Count > 0)
		{
			// The new button is the last entry, so the event attaches to the character just added.
			buttonList[buttonList.Count-1].characterSelectedEvent = selectedEvent;
		}
	}
	
	/// <summary>
	/// Example: with A,B,C, Exchange_Character(0,2) gives B,C,A in both the button list and the
	/// scroll list. Out-of-range indices are clamped first, and the first button is selected
	/// afterward.
	/// </summary>
	public void Exchange_Character( int oldIndex, int newIndex)
	{
		oldIndex = Mathf.Clamp(oldIndex, 0, buttonList.Count - 1);
		newIndex = Mathf.Clamp(newIndex, 0, buttonList.Count - 1);
		
		CharacterIcon oldIcon = buttonList[oldIndex];
		buttonList.RemoveAt(oldIndex);
		buttonList.Insert(newIndex, oldIcon);
		
		IUIListObject obj = uiScrollList.GetItem(oldIndex);
		
		uiScrollList.RemoveItem(oldIndex, false);
		
		uiScrollList.InsertItem(obj, newIndex);
		
		buttonList[0].set_Selected();
	}
	
	public void UpdateScrollList()
	{
		uiScrollList.UpdateCamera();
	}
	
	public int Get_CharacterOfMenuIndex( CharacterDataAdapter characterInfo)
	{
		for(int i=0; i < buttonList.Count; i++)
		{
			if(buttonList[i].CharacterInfo == characterInfo)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	public bool RemoveCurCharacter()
	{
		if(intLastSelectingIndex == -1)
			return false;
		
		

		return RemoveCharacterAt(intLastSelectingIndex);
	}

	public bool RemoveCharacter(CharacterDataAdapter _characterInfo)
	{
		for(int i=0; i < buttonList.Count; i++)
		{
			if(buttonList[i].CharacterInfo == _characterInfo)
			{
				return RemoveCharacterAt(i);
			}
		}
		
		return false;
	}

	/// <summary>
	/// An index outside 0..Count-1 returns false. Otherwise the entry is removed from the button
	/// list, the controller and the scroll list, and the selection falls back to the first entry.
	/// </summary>
	public bool RemoveCharacterAt(int menuIndex)
	{
		if(menuIndex < 0 || menuIndex > buttonList.Count - 1)
			return false;

		buttonList.RemoveAt(menuIndex);
		selectionController.RemoveAt(menuIndex);
		uiScrollList.RemoveItem(menuIndex, true);
		
		
		intSelectingIndex = -1; // 讓其回到預設值
		CheckDefaultSelection(); // 然後讓角色介面秀出正確角色資訊

		return true;
	}
} // end of class
