/*
 * Presents several SmallItemBag components as one mixed-type bag by forwarding each IItemBag call
 * to the children in array order. Changing calls stop at the first child that reports success,
 * while reads and counts treat the children's lists as one list laid end to end.
 */
using UnityEngine;

public class BigItemBag : MonoBehaviour, IItemBag {
	public SmallItemBag[] smallBag;
	public ItemTable.ItemType AllowedType {
		get {return ItemTable.ItemType.Mix;}
	}
	public IItemBag[] SmallBag {
		get {return smallBag;}
	}
	
	void OnDestroy() {
		for (int i = 0; i < smallBag.Length; i++) {
			smallBag[i] = null;
		}
		smallBag = null;
	}

	/// <summary>
	/// A null array is filled from child SmallItemBag components, and that order then sets the
	/// forwarding order.
	/// </summary>
	void Awake() {
		if (smallBag == null) {
			Debug.LogWarning("smallBag == null in " + gameObject.name);
			smallBag = GetComponentsInChildren<SmallItemBag>();
		}
	}
	
	public bool CheckAllowedItemType(IItemData item) {
		if (item == null) {
			return false;
		}
		bool allowed = false;
		for (int i = 0; i < smallBag.Length; i++) {
			if (smallBag[i].CheckAllowedItemType(item)) {
				allowed = true;
				break;
			}
		}
		return allowed;
	}

	public bool is_BagAvalible(IItemData item) {
		for (int i = 0; i < smallBag.Length; i++) {
			if (smallBag[i].is_BagAvalible(item)) {
				return true;
			}
		}
		return false;
	}
	
	public bool is_ItemInBag(IItemData item){
		for (int i = 0; i < smallBag.Length; i++) {
			if (smallBag[i].is_ItemInBag(item)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A full or wrong-type child returns false, so the item falls through to the next child.
	/// </summary>
	public bool add_ItemToBag(IItemData item) {
		bool success = false;
		for (int i = 0; i < smallBag.Length; i++) {
			success = smallBag[i].add_ItemToBag(item);
			if (success) {
				break;
			}
		}		
		return success;
	}

	public bool add_ItemToBagWithBuffer(IItemData item) {
		bool success = false;
		for (int i = 0; i < smallBag.Length; i++) {
			success = smallBag[i].add_ItemToBagWithBuffer(item);
			if (success) {
				break;
			}
		}		
		return success;
	}

	/// <summary>
	/// A child answers true whenever the type matches, even if the item is absent, so only the
	/// first child of that type is tried.
	/// </summary>
	public bool sub_ItemFromBag(IItemData item) {
		bool success = false;
		for (int i = 0; i < smallBag.Length; i++) {
			success = smallBag[i].sub_ItemFromBag(item);
			if (success) {
				break;
			}
		}		
		return success;
	}
	
	/// <summary>
	/// The index is local to the first child of itemType, not a combined position;
	/// change_ItemFromBag treats its index the same way.
	/// </summary>
	public bool sub_ItemByIndex(ItemTable.ItemType itemType, int index) {
		bool success = false;
		for (int i = 0; i < smallBag.Length; i++) {
			success = smallBag[i].sub_ItemByIndex(itemType, index);
			if (success) {
				break;
			}
		}		
		return success;
	}
	
	public bool change_ItemFromBag(int index, IItemData item) {
		bool success = false;
		for (int i = 0; i < smallBag.Length; i++) {
			success = smallBag[i].change_ItemFromBag(index, item);
			if (success) {
				break;
			}
		}
		return success;
	}
	
	/// <summary>
	/// With child counts 3 and 5, index 4 passes the first child (running total 3) and lands in the
	/// second at 4 - (8 - 5) = 1; an index at or past the total gives null.
	/// </summary>
	public IItemData get_ItemFromBag(int index) {
		int totalNum = 0;
		for (int i = 0; i < smallBag.Length; i++) {
			int bagNum = smallBag[i].num_ItemFromBag();
			totalNum += bagNum;
			if (totalNum > index) {
				return smallBag[i].get_ItemFromBag(index - (totalNum - bagNum));
			}
		}
		return null;
	}
	
	public void clear_AllItems() {
		for (int i = 0; i < smallBag.Length; i++) {
			smallBag[i].clear_AllItems();
		}
	}
	
	public int num_ItemFromBag() {
		int totalNum = 0;
		for (int i = 0; i < smallBag.Length; i++) {
			totalNum += smallBag[i].num_ItemFromBag();
		}
		return totalNum;
	}
	
	/// <summary>
	/// IDs come out child by child, skipping null slots left by preserveEmpty removals.
	/// </summary>
	public int[] GetTotalItemID() {
		if (smallBag == null) {
			Debug.Log("smallBag == null");
			return null;
		}
		System.Collections.Generic.List<int> itemIDCollect = new System.Collections.Generic.List<int>();
		for (int i = 0; i < smallBag.Length; i++) {
			for (int j = 0; j < smallBag[i].num_ItemFromBag(); j++) {
				IItemData item = smallBag[i].get_ItemFromBag(j);
				if (item != null) {
					itemIDCollect.Add(item.ItemID);
				}
			}
		}
		int[] ary = itemIDCollect.ToArray();
		itemIDCollect.Clear();
		itemIDCollect = null;
		return ary;
	}

	/// <summary>
	/// Children re-sort only on their next add or change, not here.
	/// </summary>
	public void SetSortByID() {
		for (int i = 0; i < smallBag.Length; i++) {
			smallBag[i].sortByID = true;
		}
	}

	public void SetPreserveEmpty() {
		for (int i = 0; i < smallBag.Length; i++) {
			smallBag[i].preserveEmpty = true;
		}
	}

}
