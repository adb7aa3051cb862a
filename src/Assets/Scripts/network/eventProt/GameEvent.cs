using UnityEngine;

public struct GameEvent
{
    /// <summary>
    /// 玩家登入
    /// </summary>
    public const string ReceiveLogin = "100";
    /// <summary>
    /// 更新主畫面
    /// </summary>
    public const string ReceiveUpdateMainUiInfo = "102";
}
