public struct StringEncoding
{
    /// <summary>
    /// UTF8
    /// </summary>
    public const string UTF8 = "UTF8";
    /// <summary>
    /// Unicode
    /// </summary>
    public const string UC = "Unicode";
    /// <summary>
    /// ASCII
    /// </summary>
    public const string ASCII = "ASCII";
}
