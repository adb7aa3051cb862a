/*
 * Gathers the ItemIcon components under iconParent when the object wakes and registers them with
 * the SingleSelectionController on the same object. It then copies the manager's inspector
 * settings for drag locking, automatic drag checks and item state into every icon.
 */
using UnityEngine;

public class ItemIconManager : BaseIconManager {
	
	public bool  				stopDragForever = false;
	public ItemIcon.ItemState   state;
	
	protected ItemIcon[] 		itemIcons;
	
    //--------------------------------dragging setting------------------------------
    public bool 				autoCheckEnableDrag = true;
    //--------------------------------dragging setting------------------------------

	#region #Unity_method
	protected virtual void Awake()
	{
		itemIcons = iconParent.GetComponentsInChildren<ItemIcon>();
		
		if(itemIcons == null)
		{
			Debug.LogWarning("itemIcons == null in" + gameObject.name);
		}
		
		SetSelectionController(GetComponent<SingleSelectionController>(), itemIcons);
		
		for(int i = 0; i < itemIcons.Length; i++)
		{
			itemIcons[i].StopDragForever = stopDragForever;
			itemIcons[i].autoCheckEnableDrag = autoCheckEnableDrag;
			
			itemIcons[i].itemState = state;
			
			// Each icon's page index is its position in the child search order, so reordering
			// children in the hierarchy changes the indices.
			itemIcons[i].IndexInPage = i;
		}
	}
	#endregion
	
	#region #GetSet
	public ItemIcon[] Icons { get { return itemIcons; } }
	#endregion
}
