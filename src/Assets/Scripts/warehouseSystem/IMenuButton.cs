using UnityEngine;

public interface IMenuButton
{
    Transform Trans { get; }

    bool IsPressed();

    bool IsDragging();

    bool IsHavingData();

    /// <summary>
    /// 關閉輸入性
    /// </summary>
    void StopInput();

    /// <summary>
    /// 開啟輸入性
    /// </summary>
    void EnableInput();
}
