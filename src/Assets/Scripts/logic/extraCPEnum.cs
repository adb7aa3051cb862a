using UnityEngine;

public enum ExtraCPAbility
{
    /// <summary>
    /// 無額外CP
    /// </summary>
    Nothing = -1,
    /// <summary>
    /// 購買傭兵免CP
    /// </summary>
    BuyGold = 0,
    /// <summary>
    /// 所有冷卻時間-50%
    /// </summary>
    ColdTimeHalf = 1,
    /// <summary>
    /// 獲得金額翻倍
    /// </summary>
    DoubleGold = 2,
    /// <summary>
    /// 解鎖額外金額模式
    /// </summary>
    UnLockGoldMode = 3,
    /// <summary>
    /// 主角死亡後，原地復活
    /// </summary>
    HeroRevive = 4
}
