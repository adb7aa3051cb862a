/*
 * One warehouse slot: its page and in-page position, the item it holds, and swapping or clearing
 * that item.
 */
using UnityEngine;

public interface IWarehouseIcon
{
    int PageOfBag { get; set; }
    int PageOfWarehouse { get; set; }
    int IndexInPage { get; set; }
    IItemData ItemData { get; }
    ItemTable.ItemType ItemType { get; }
    bool IsEmpty { get; }
    void ChangeItem(IItemData itemData);
    void ChangeToEmpty();
    void set_Selected();
}
