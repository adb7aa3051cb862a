/// <summary>
/// 回傳給伺服器內容完成關卡獎勵的類型
/// </summary>
public enum RewardType
{
    /// <summary>
    /// 生命
    /// </summary>
    ADD_HP=1,
    /// <summary>
    /// 攻擊
    /// </summary>
    ADD_ATK=2,
    /// <summary>
    /// 回復
    /// </summary>
    ADD_REG=3,
    /// <summary>
    /// 防禦
    /// </summary>
    ADD_DEF=4,
    /// <summary>
    /// 攻速
    /// </summary>
    ADD_ASPD=5,
    /// <summary>
    /// 移速
    /// </summary>
    ADD_MSPD=6,
    /// <summary>
    /// 金銭
    /// </summary>
    ADD_GOLD=7,
    /// <summary>
    /// 裝備
    /// </summary>
    GET_EQUIP=8
}
