using UnityEngine;

public enum GameUIFrameVersion
{
    /// <summary>
    /// 原版(3.5)
    /// </summary>
    Ipad,
    /// <summary>
    /// iph5 ipad2.4畫面大小
    /// </summary>
    BetweenIpadAndIphone5,
    /// <summary>
    /// iph5 iphone4.5版本
    /// </summary>
    Iphone5,
    /// <summary>
    /// iphone6 iphone6p
    /// </summary>
    BiggerIphone5,
    Default = Ipad
}
