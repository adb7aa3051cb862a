/*
 * Collects every SmallMapButton under this object and registers them with the sibling
 * SingleSelectionController when Initailize is called.
 */
using UnityEngine;

public class SmallMapButtonManager : BaseIconManager {

	[HideInInspector]
	public SmallMapButton[] mapButtons;
	
	public void Initailize()
	{
		mapButtons = GetComponentsInChildren<SmallMapButton>();	
		SetSelectionController(GetComponent<SingleSelectionController>(), mapButtons);
	}
}
