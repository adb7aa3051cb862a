public struct SubPropertyInfo
{
    /// <summary>
    /// 文字
    /// </summary>
    public int textID;
    /// <summary>
    /// 數值
    /// </summary>
    public float num;
}
