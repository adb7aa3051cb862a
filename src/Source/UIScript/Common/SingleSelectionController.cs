/*
 * Keeps a list of SelectableIconButton and hides their selection so that at most one stays
 * selected.
 */
using UnityEngine;
using System.Collections.Generic;

// 在一組按鈕中只保留一個選取
public class SingleSelectionController : MonoBehaviour
{
	[HideInInspector]
	public List<SelectableIconButton> buttonList = new List<SelectableIconButton>();
	
	void OnDestroy()
	{
		buttonList.Clear();
	}
	
	public void Add_Button(SelectableIconButton button)
	{
		buttonList.Add(button);
	}
	
	public void RemoveAt(int index)
	{
		buttonList.RemoveAt(index);
	}
	
	// 隱藏這組按鈕的選取狀態，按鈕被選取前呼叫 (hideOthers = true)，之後只剩它是選取的
	public void HideMySelection(bool hideOthers)
	{
		for(int i = 0; i < buttonList.Count; i++)
		{
			// With hideOthers false, only buttons whose IsSelecting() is true are hidden; null
			// entries are skipped.
			if(buttonList[i] != null && (hideOthers || buttonList[i].IsSelecting()))
			{
				buttonList[i].HideSelected();
			}
		}
	}
}
