/*
 * Marks a tutorial finished once the step sequence enables it. OnEnable closes the mask hole and
 * hides the info-board text. It writes 1 (Finished) into tutorialCompleteState for completeType,
 * and reports PLAYER_FINISH_TUTORIAL whenever the equip entry (index 0) is then 1.
 */
using UnityEngine;

/// <summary>
/// 因為在遊戲裡面教學是上一頁的下一頁 <br />
/// 但是在MenuTutorialStep裡面的Step概念是自己本身, 因此需要這個繼承MenuTutorialStep的類別當作結束標記
/// </summary>
public class MenuEndStep : TutorialStep
{
    public TutorialChecker.TutorialType completeType;
    public MenuFacade.MenuType menuType;

    protected SubMenuFacade menu;

    private void OnDisable()
    {
        if (booIsComplete)
        {
            Destroy(transform.parent.gameObject);
        }
    }

    void OnEnable()
    {
        if (mask != null)
        {
            mask.SetHoleSize(0);
        }
        if(menu != null && menu.InfoBoard != null)
        {
            menu.InfoBoard.HideTutorialText(true);
        }
        booIsComplete = true;
        PlayerData.tutorialCompleteState[(int)completeType] = 1;
        if (VersionControl.UseMuneris && PlayerData.tutorialCompleteState[0] == 1)
        {
            Muneris.AppEvent.AppEvents.Report("PLAYER_FINISH_TUTORIAL");
        }
        // Disabling itself runs OnDisable with booIsComplete set, which destroys the parent
        // GameObject.
        enabled = false;
    }

    void Awake()
    {
        enabled = false;
    }

    public override void Initailize()
    {
        menu = menuFacade.GetMenu(menuType);
    }
}
