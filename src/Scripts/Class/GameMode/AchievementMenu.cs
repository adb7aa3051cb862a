/*
 * Builds a scrollable list of achievement buttons: earned achievements first with sharing enabled,
 * then each loaded achievement not yet earned. Start records the earned count, runs the
 * stage-clear check and fills the list. Update selects the first button once, then clears and
 * rebuilds the whole list whenever the earned count differs from the recorded one.
 */
using UnityEngine;

public class AchievementMenu : MonoBehaviour
{
    public UIScrollList achievementList;
    public AchievementButton buttonPrefab;
    public SingleSelectionController selectionController;
    public SelectingInfoBoard selectingInfoBoard;
    int nameBtnNum;
    int nowState = 0;
    int tempNum = 0;

    void Start()
    {
        // The count is read before StageClearCheck, so achievements the check adds make the first
        // Update rebuild the list.
        tempNum = AchievementManager.playerAchievement.Count;
        AchievementManager.StageClearCheck();
        set_AchievementBtn();
    }

    void Update()
    {
        // The first button is selected on the first frame, after Start has added the buttons.
        if (nowState == 0)
        {
            selectionController.buttonList[0].set_Selected();
            nowState = 1;
        }
        if (nowState == 1)
        {
            // Only a change in count triggers a rebuild.
            if (AchievementManager.playerAchievement.Count != tempNum)
            {
                achievementList.ClearList(true);
                set_AchievementBtn();
                tempNum =  AchievementManager.playerAchievement.Count;
            }
        }
    }

    void set_AchievementBtn()
    {
        for (int i = 0; i < AchievementManager.playerAchievement.Count; i++)
        {
            BuildAchButton(true, AchievementManager.playerAchievement[i]);
        }

        AchievementData temp;
        foreach (int key in AchievementLoader.Keys)
        {
            temp = AchievementLoader.GetData(key);
            if (AchievementManager.playerAchievement.Contains(temp))
            {
                //nothing
            }
            else
            {
                BuildAchButton(false, temp);
            }

        }
    }

    void BuildAchButton(bool booEnableShare, AchievementData data)
    {
        AchievementButton ach_btn = Instantiate(buttonPrefab, Vector3.zero, Quaternion.identity) as AchievementButton;
        ach_btn.Initialize(data, selectionController, selectingInfoBoard);
        if (selectionController != null)
            selectionController.Add_Button(ach_btn);
        if (booEnableShare)
            ach_btn.SetEnableShare();
        achievementList.AddItem(ach_btn.gameObject);
    }
}
