/*
 * Holds items of one allowed type in a list and is the leaf storage that BigItemBag forwards to.
 * Normal adds stop at maxNum entries, and buffered adds stop at maxNum plus BUFFER_SIZE (110 with
 * defaults). When sortByID is set, the list is re-sorted by ID after every add or change. With
 * preserveEmpty, removals leave null slots so other positions keep their indexes.
 */
using UnityEngine;

public class SmallItemBag : MonoBehaviour, IItemBag {
	public int maxNum = 60;
	private const int BUFFER_SIZE =50;
	public ItemTable.ItemType allowedType;
	protected System.Collections.Generic.List<IItemData> items = new System.Collections.Generic.List<IItemData>();
	public bool sortByID = false;
	public bool preserveEmpty = false;
	private ItemIDComparer itemIDComparer;
	public ItemTable.ItemType AllowedType {
		get {return allowedType;}
	}
	public IItemBag[] SmallBag {
		get {return null;}
	}
	
	void OnDestroy() {
		items.Clear();
		items = null;
	}

	void Awake() {
		itemIDComparer = new ItemIDComparer();
	} 
	
	public bool CheckAllowedItemType(IItemData item) {
		if (item == null) {
			return false;
		}
		return (item.ItemType == allowedType)?true:false;
	}
	
	public bool is_BagAvalible(IItemData item) {
		if (!CheckAllowedItemType(item)) {
			return false;
		}
		// Null slots left by preserveEmpty still count here, so such a bag can be full while
		// showing empty slots.
		if (items.Count < maxNum) {
			return true;
		}
		return false;
	}
	
	public bool is_ItemInBag(IItemData item){
		return items.Contains(item);
	}
	
	public bool add_ItemToBag(IItemData item) {
		if (!is_BagAvalible(item)) {
			return false;
		}
		items.Add(item);
		if (sortByID) {
			items.Sort(itemIDComparer);
		}
		return true;
	}

	//以緩衝方式加入物品
	public bool add_ItemToBagWithBuffer(IItemData item) {
		if (!CheckAllowedItemType(item)) {
			return false;
		}
		if (items.Count >= maxNum + BUFFER_SIZE) {
			return false;
		}		
		items.Add(item);
		if (sortByID) {
			items.Sort(itemIDComparer);
		}
		return true;
	}
	
	/// <summary>
	/// Returns true on a type match whether or not the item was present; with preserveEmpty only
	/// the first matching slot is nulled.
	/// </summary>
	public bool sub_ItemFromBag(IItemData item) {
		if (!CheckAllowedItemType(item)) {
			return false;
		}
		if (!preserveEmpty) {
			items.Remove(item);	
		} else {
			for (int i = 0; i < items.Count; i++) {
				if (items[i] == item) {
					items[i] = null;
					break;
				}
			}
		}
		return true;
	}
	
	public bool sub_ItemByIndex(ItemTable.ItemType itemType, int index) {
		if (itemType != allowedType) {
			return false;
		}

		if (!preserveEmpty) {
			items.RemoveAt(index);	
		} else {
			items[index] = null;
		}

		return true;
	}
	
	public IItemData get_ItemFromBag(int index) {
		if (index < items.Count) {
			return items[index];
		}
		return null;
	}

	public bool change_ItemFromBag(int index, IItemData item) {
		if (!CheckAllowedItemType(item)) {
			return false;
		}
		// The index must already be inside the list, since replacing does not grow it, and sorting
		// may then move the new item elsewhere.
		items[index] = item;
		if (sortByID) {
			items.Sort(itemIDComparer);
		}
		return true;
	}
	
	public void clear_AllItems() {
		items.Clear();
	}
	
	public int num_ItemFromBag() {
		// items is null after OnDestroy, so counting then gives 0.
		if (items != null) {
			return items.Count;
		}
		return 0;
	}
	
	public int[] GetTotalItemID() {
		System.Collections.Generic.List<int> itemIDCollect = new System.Collections.Generic.List<int>();
		for (int j = 0; j < items.Count; j++) {
			if (items[j] != null) {
				itemIDCollect.Add(items[j].ItemID);
			}
		}
		int[] ary = itemIDCollect.ToArray();
		itemIDCollect.Clear();
		itemIDCollect = null;
		return ary;
	}
}
