using UnityEngine;

public enum MessageWindowType
{
    /// <summary>
    /// 會有是否兩種選項
    /// </summary>
    YesNo=0,
    YesOrNo=YesNo,
    /// <summary>
    /// 只有一個確認鈕
    /// </summary>
    OK=1,
    /// <summary>
    /// 只是訊息展示
    /// </summary>
    OnlyInfo=2
}
