public enum MenuSoundType
{
    /// <summary>
    /// 沒有聲音
    /// </summary>
    None,
    /// <summary>
    /// 通用的點擊聲
    /// </summary>
    click,
    /// <summary>
    /// 更換子選單時的聲音
    /// </summary>
    changeSubMenu,
    /// <summary>
    /// 玩家跟村莊的金額改變
    /// </summary>
    moneyChanged,
    /// <summary>
    /// 讀取畫面時的聲音
    /// </summary>
    LoadRecord,
    /// <summary>
    /// 轉到下個畫面
    /// </summary>
    Return,
    /// <summary>
    /// 雇用傭兵成功
    /// </summary>
    hire,
    /// <summary>
    /// 強化物品成功
    /// </summary>
    plus
}
