/*
 * Unlike the other managers, searches this object's own children rather than iconParent before
 * registering them for single selection.
 */
using UnityEngine;

public class SelectableTwoStateManager : BaseIconManager {

	private SelectableTwoStateButton[] icons;
	
	#region #GetSet
	void Awake()
	{ 
		icons = GetComponentsInChildren<SelectableTwoStateButton>();
		SetSelectionController(GetComponent<SingleSelectionController>(), icons);
	}

	public SelectableTwoStateButton[] get_Icons() { return icons; }
	#endregion
}
