/*
 * When VersionControl.Ver_UnlockGodMode is set, Awake overwrites the button indices on
 * tutorialStep; they only take effect if that step's Initailize looks the buttons up afterwards.
 */
using UnityEngine;
/// <summary>
/// 這本來應該放在MenuTutorialStep裡面, 但是因為不是每個教學都需要, 因此放在外面當作Proxy
/// 主要的功能一部分是可以直接塗引index, 如此當Index改變的時候不需要手動另外修改
/// 另一個部分是做進版本控制輸入值為不平衡模式, 在解鎖介面時輸入的值會和平常不同
/// </summary>
public class MenuTutorialVersionSeter : MonoBehaviour
{
    public MenuTutorialStep tutorialStep;

    public int goalButtonIndex;
    public int startButtonIndex = 1;

    void Awake()
    {
        if (VersionControl.Ver_UnlockGodMode)
        {
            tutorialStep.startButtonIndex = startButtonIndex;
            tutorialStep.goalButtonIndex = goalButtonIndex;
        }
    }
}
