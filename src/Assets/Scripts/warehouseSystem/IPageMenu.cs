public interface IPageMenu
{
    /// <summary>
    /// 每一頁有物件數量
    /// </summary>
    int PageItemsNum { get; }

    /// <summary>
    /// 頁數
    /// </summary>
    int PageNum { get; }

    /// <summary>
    /// 目前選擇頁面ID
    /// </summary>
    int SelectingPageID { get; }
    /// <summary>
    /// 所有的頁面
    /// </summary>
    PageIcon[] Pages { get; }
    /// <summary>
    /// 換頁
    /// </summary>
    /// <param name="pageIndex">正在跳的頁碼</param>
    void ChangePage(int pageIndex);
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="icons">頁面上所有的圖示</param>
    /// <param name="itemBag">背包</param>
    void Initialize(IWarehouseIcon[] icons, IItemBag itemBag);
    /// <summary>
    /// 設定背包
    /// </summary>
    /// <param name="itemBag"></param>
    void SetItemBag(IItemBag itemBag);
    /// <summary>
    /// 重跑目前頁面
    /// </summary>
    void RefreshCurrentPage();
}
