using UnityEngine;

public struct ServerEvent
{
    /// <summary>
    /// 玩家登入
    /// </summary>
    public const int SendLogin = 100;
    /// <summary>
    /// 更新主畫面
    /// </summary>
    public const int SendUpdateMainUiInfo = 102;
    /// <summary>
    /// DEBUG_CLIENT
    /// </summary>
    public const int SendDebugClient = 9999;
}
