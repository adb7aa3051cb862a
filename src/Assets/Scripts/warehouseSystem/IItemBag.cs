using UnityEngine;

public interface IItemBag
{
    /// <summary>
    /// 允許的物件類型
    /// </summary>
    ItemTable.ItemType AllowedType { get;}
    /// <summary>
    /// 這個包包裡面有小包包
    /// </summary>
    IItemBag[] SmallBag { get;}
    /// <summary>
    /// 檢查物件類型是否允許
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    bool CheckAllowedItemType(IItemData item);
    /// <summary>
    /// 判斷包包裡面是否有空格放物品
    /// </summary>
    /// <param name="item">物品</param>
    /// <returns></returns>
    bool is_BagAvalible(IItemData item);
    /// <summary>
    /// 包包內是否有物件
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    bool is_ItemInBag(IItemData item);
    /// <summary>
    /// 添加物品到包包中
    /// </summary>
    /// <param name="item">物品</param>
    /// <returns>是否添加成功</returns>
    bool add_ItemToBag(IItemData item);
    /// <summary>
    /// 添加該物品到包裹內，並記錄更動物品的index
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    bool add_ItemToBagWithBuffer(IItemData item);
    /// <summary>
    /// 從包包中減去物品
    /// </summary>
    /// <param name="item">物品</param>
    /// <returns>是否成功</returns>
    bool sub_ItemFromBag(IItemData item);
    /// <summary>
    /// 包包裡的物品移除
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="index"></param>
    /// <returns>移除成功</returns>
    bool sub_ItemByIndex(ItemTable.ItemType itemType,int index);
    /// <summary>
    /// 改變包包裡面特定位置的物件
    /// </summary>
    /// <param name="index">特定位置</param>
    /// <param name="item">物件</param>
    /// <returns>是否成功</returns>
    bool change_ItemFromBag(int index, IItemData item);
    /// <summary>
    /// 回傳包包裡特定位置的物件
    /// </summary>
    /// <param name="index">物品在包裹裡的位置</param>
    /// <returns>物件</returns>
    IItemData get_ItemFromBag(int index);
    /// <summary>
    /// 清除包裹內所有物件
    /// </summary>
    void clear_AllItems();
    /// <summary>
    /// 顯示這個包包裡面的物件
    /// </summary>
    /// <returns></returns>
    int num_ItemFromBag();
    /// <summary>
    /// 顯示目前引導包中所有物件(有計算子包包中物件)
    /// </summary>
    /// <returns></returns>
    int[] GetTotalItemID();
}
