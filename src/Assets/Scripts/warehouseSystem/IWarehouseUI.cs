using UnityEngine;

interface IWarehouseUI
{
    /// <summary>
    /// 設定背包
    /// </summary>
    /// <param name="itemBag"></param>
    void SetItemBag(IItemBag itemBag);
    /// <summary>
    /// 重新整理物品
    /// </summary>
    void RefreshItems();
    /// <summary>
    /// 在物品欄裡新增物品
    /// </summary>
    /// <param name="item">物品</param>
    /// <returns>是否新增成功</returns>
    bool AddItem(IWarehouseIcon item);
    /// <summary>
    /// 檢查新物品是否放得過下去
    /// </summary>
    /// <param name="addingitem">新物品</param>
    /// <returns>是否放得進下去</returns>
    bool IsFull(IWarehouseIcon addingitem);
    /// <summary>
    /// 替換物品
    /// </summary>
    /// <param name="item">欲替換的物品</param>
    /// <param name="newItemData">欲更新的物品資料</param>
    /// <param name="refreshItems">是否要更新物品欄</param>
    /// <returns></returns>
    bool ChangeItem(IWarehouseIcon item, IItemData newItemData, bool refreshItems);
    /// <summary>
    /// 刪除背包裡的物品
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    bool RemoveItem(IWarehouseIcon item);
}
