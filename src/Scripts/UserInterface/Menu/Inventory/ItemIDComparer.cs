/*
 * Orders items by ascending ItemID, placing null entries after all non-null ones; two nulls
 * compare equal.
 */
using UnityEngine;
using System.Collections;

internal class ItemIDComparer : System.Collections.Generic.IComparer<IItemData> {
	public int Compare(IItemData itemA, IItemData itemB) {
		if (itemA == null || itemB == null) return (itemA == null ? 1 : 0) - (itemB == null ? 1 : 0);
		return itemA.ItemID - itemB.ItemID;
	}
}
