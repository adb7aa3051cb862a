/*
 * Marks inventory icons of one item type against a character. Items the character's career cannot
 * use get an unused overlay. Usable items get a compare overlay that shows whether they outrank
 * the equipped item of the same kind. Awake gathers the icons once. SetCompareData stores the
 * character and checks every icon again; it must come before any Compare call, because the checks
 * read the character.
 */
using UnityEngine;

public class ItemCompare : MonoBehaviour {
	public Transform itemIconParents;
	public ItemTable.ItemType enableItemType;
	public enum ComparedValue : int {
		high   = 0,
		low    = 1,
		Unusable = 2,
	}
	private CharacterDataAdapter character;
	public bool stopDragWhenUnusable;
	[HideInInspector]
	public ItemIcon[] itemIcons;
	
	void OnDestroy() {
		itemIcons = null;
		character = null;
	}
	
	void Awake() {
		if (itemIconParents == null) {
			Debug.Log("itemIconParents == null in " + gameObject.name);
			itemIconParents = transform.parent;
		}
		// Icons added under the parent after Awake are not in this array.
		itemIcons = itemIconParents.GetComponentsInChildren<ItemIcon>();
	}
	
	public void SetCompareData(CharacterDataAdapter _character) {
		character = _character;
		CompareAll();
	}

	public void CompareAll() {
		foreach (ItemIcon icon in itemIcons) {
			Compare(icon);
		}
	}

	public void Compare(ItemIcon icon) {
		// Drag state is reset first, so empty icons get it as well.
		icon.set_DragEnableByEmptyIcon();

		if (icon.ItemData == null) {
			return;
		}

		PropertySprite unusedProperty = icon.properties.Get_Property(PropertySprite.IconProperty.unused);
		PropertySprite comparedResult = icon.properties.Get_Property(PropertySprite.IconProperty.compareResult);
		// Both overlays are hidden before judging, so marks from an earlier character don't
		// remain. An icon missing either overlay is left unmarked.
		if (unusedProperty != null) {
			unusedProperty.Hide(true);			
		} else {
			return;
		}
		if (comparedResult != null) {
			comparedResult.Hide(true);			
		} else {
			return;
		}

		if (icon.ItemType != enableItemType) {
			return;
		}

		if (CompareCareerUsable(icon, unusedProperty)) {
			CompareWorthValue(icon, comparedResult);
		}
	}
	
	bool CompareCareerUsable(ItemIcon icon, PropertySprite unusedProperty) {
		IItemData tmpItem = icon.ItemData;
		bool usable = false;
		//檢查職業
		if (tmpItem.CareerLimit != null) {
			// A null CareerLimit leaves usable false, so the item counts as unusable.
			for (int cj = 0; cj < tmpItem.CareerLimit.Length; cj++) {
				if (tmpItem.CareerLimit[cj] == character.CareerID) {
					usable = true;
					break;
				}
			}
		}
		
		if (!usable) {
			unusedProperty.Hide(false);
			if (stopDragWhenUnusable) {
				icon.set_EnableDrag(false);
			}
			return false;
		}
		return true;
	}
	
	bool CompareWorthValue(ItemIcon icon, PropertySprite comparedResult) {
		IItemData tmpItem = icon.ItemData;
		//比較物品價值
		if (character.Get_WearingEquip(tmpItem.KindID) == null) {
			comparedResult.Change((int)ComparedValue.high);
			return false;
		}
		
		IItemData wearingItem = character.Get_WearingEquip(tmpItem.KindID);
		// Example: a worn item at level 10 and this item at level 12 gives high. Equal levels show
		// no marker.
		if (wearingItem.ObjectLevel > tmpItem.ObjectLevel) {
			comparedResult.Change((int)ComparedValue.low);
		} else if (wearingItem.ObjectLevel < tmpItem.ObjectLevel) {
			comparedResult.Change((int)ComparedValue.high);
		} else {
			comparedResult.Hide(true);
		}
		return true;
	}

}
