public interface IPosSetterFace
{
    /// <summary>
    /// 開始設定
    /// </summary>
    void StartSetting();
    /// <summary>
    /// 結束設定
    /// </summary>
    void ClearSetting();
}
