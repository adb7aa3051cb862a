/*
 * Awake fills the shared loader's bar to 1, doing nothing when no LevelLoader instance exists yet.
 */
using UnityEngine;

/// <summary>
/// 修改Loading Bar的數值
/// </summary>
public class LoadingBarValueCheater : MonoBehaviour
{
    void Awake()
    {
        if (LevelLoader.instance != null)
        {
            LevelLoader.instance.LoadingValue = 1.0f;
        }
    }
}
