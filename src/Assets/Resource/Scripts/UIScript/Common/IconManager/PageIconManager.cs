/*
 * Gathers the PageIcon children under iconParent, registers them with the selection controller,
 * and reports which page is currently selected.
 */
using UnityEngine;

public class PageIconManager : BaseIconManager {
	
	private PageIcon[] pageIcons;
	
	#region #GetSet
	void Awake() { 
		pageIcons = iconParent.GetComponentsInChildren<PageIcon>(); 
		SetSelectionController(GetComponent<SingleSelectionController>(), pageIcons);
	}
	
	/// <summary>
	/// Scans in child order and returns the index of the first selected page, or -1 when none is
	/// selected.
	/// </summary>
	public int GetSelectingID()
	{
		for ( int x = 0; x < pageIcons.Length; x ++ ) {
			if ( pageIcons[x].IsSelecting() ) {
				return x;
	       }
		}
		return -1;
	}
	
	public PageIcon[] 		get_Icons() { return pageIcons; }
	#endregion
}
