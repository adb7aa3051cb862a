using System.Collections;
using UnityEngine;

/// <summary>
/// 讀取條
/// </summary>
public class LoadingBar : MonoBehaviour
{
    /// <summary>進度條</summary>
    public UIProgressBar bar;
    /// <summary>進度條背景</summary>
    public PackedSprite barBG;
    
    /// <summary>進度條背景的寬度，尚未放大或縮小時的寬度</summary>
    public float BarWidth
    {
        get
        {	
            if (barBG != null)
            {
                // Width of the background before ScaleWidth runs; 0 when no background is
                // assigned.
                return barBG.width;
            }
            return 0.0f;
        }
    }

    /// <summary>
    /// 初始
    /// </summary>
    void Start()
    {
        // Resets the bar to empty when the object starts.
        bar.Value = 0;
    }

    /// <summary>
    /// 將讀取條按畫面尺寸調整後，調整其他相關物件的位置
    /// </summary>
    /// <param name="scale"></param>
    public void ScaleWidth(float scale)
    {
        // Multiplies the current size, so repeated calls compound: scale 2 applied twice gives
        // four times the width.
        barBG.SetSize(barBG.width * scale, barBG.height);
        bar.SetSize(bar.width * scale, bar.height);
    }

    /// <summary>
    /// 讀取條顯示或隱藏
    /// </summary>
    /// <param name="hideState">是否隱藏</param>
    public void Hide(bool hideState)
    {
        bar.Hide(hideState);
        barBG.Hide(hideState);
    }

    /// <summary>
    /// 更新讀取條所顯示的比率
    /// </summary>
    /// <param name="targetValue"></param>
    /// <returns></returns>
    public IEnumerator UpdateLoadingValue(float targetValue)
    {
        // The value is set at once; the single yield only delays the coroutine's end by one frame.
        bar.Value = targetValue;
        yield return 0;
    }
}
