using UnityEngine;
using System.Collections;

internal class ItemIDComparer : System.Collections.Generic.IComparer<IItemData> {
	public int Compare(IItemData itemA, IItemData itemB) {
		return itemA.ItemID - itemB.ItemID;
	}
}
