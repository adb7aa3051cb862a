public struct XmlName
{
    /// <summary>
    /// 語言
    /// </summary>
    public const string LANGUAGE = "language";
    /// <summary>
    /// 樣本
    /// </summary>
    public const string SPACE = "space";
    /// <summary>
    /// 主要
    /// </summary>
    public const string BUILDINGMAIN = "buildingMain";
    /// <summary>
    /// 需求
    /// </summary>
    public const string BUILDINGREQ = "buildingReq";
    /// <summary>
    /// 花費
    /// </summary>
    public const string BUILDINGLVCOST = "buildingLvCost";
    /// <summary>
    /// 圖示
    /// </summary>
    public const string BUILDINGLVICON = "buildingLvIcon";
    /// <summary>
    /// 伺服器
    /// </summary>
    public const string SERVRE_LIST = "serverList";
}
