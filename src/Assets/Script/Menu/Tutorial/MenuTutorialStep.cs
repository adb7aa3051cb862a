/*
 * Turns one menu interaction into a tutorial step. Initailize resolves the menu and the start and
 * goal buttons through MenuFacade. OnEnable locks every other input, opens the mask hole and shows
 * the step text. Update keeps the finger on the buttons and watches the goal button for
 * completion. Finishing disables the component, and SetComplete then restores input, either from
 * OnDisable or from waitForConfirm.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 複合上圖的管制內容, 轉換成Step<br />
/// 1. startButtonType和goalButtonType分別是起始按鈕和結束按鈕, 如果起始按鈕有填, 那指標會是Drag類型<br />
/// 2. startButtonIndex和goalButtonIndex分別是管理某按鈕類型陣列內的哪個按鈕, 如果為非陣列請填0<br />
/// 3. completeType有兩種完成方式, press表示當goalButton被按下的時候完成. havingData表示當有資料存入goalButton的時候完成
/// </summary>
public class MenuTutorialStep : TutorialStep
{
    public MenuFacade.MenuType menuType;

    public MenuFacade.MenuButtonType startButtonType;
    public MenuFacade.MenuButtonType goalButtonType;
    public int startButtonIndex;
    public int goalButtonIndex;

    public int textID = -1;
    public int confirmTextID = -1;

    public float maskHoleSize = 0.5f;

    /// <summary>
    /// Filled by Initailize unless the matching button type is none; in that case the Inspector
    /// value stays.
    /// </summary>
    public IMenuButton startButton;
    public IMenuButton goalButton;

    public CompleteType completeType;
    /// <summary>
    /// Set only by pressAndConfirm; it hands completion to waitForConfirm instead of OnDisable.
    /// </summary>
    protected bool booEnableComplete = false;
    protected SubMenuFacade menu;

    void Awake()
    {
        // Starts disabled, because enabling the component begins the step; Initailize must already
        // have run by then.
        enabled = false;
    }

    void OnDisable()
    {
        if (booIsComplete)
        {
            SetComplete();
        }
    }

    void OnEnable()
    {
        finger.ChangeToMenuSetting(false);
        // All input is stopped first, and only the goal button (plus the start button for drag) is
        // reopened, so nothing else responds.
        menuFacade.StopAllSubMenuButton();
        mask.SetHoleSize(maskHoleSize);
        menu.StopAllInput();
        goalButton.EnableInput();
        if (fingerType == FingerType.drag)
        {
            startButton.EnableInput();
        }
        if (textID != -1 && menu.InfoBoard != null)
        {
            menu.InfoBoard.LockInTutorialState = true;
            menu.InfoBoard.SetTutorialText(TextTable.get_UITextByID(textID));
        }
    }

    void Update()
    {
        if (fingerType == FingerType.drag)
        {
            // Positions are refreshed each frame so the finger follows buttons that move.
            // SetDragFinger restarts its motion only when they change.
            finger.SetDragFinger(startButton.Trans.position, goalButton.Trans.position);
            startButton.EnableInput();
        }
        else
        {
            finger.SetPointFinger(goalButton.Trans.position);
        }

        if (completeType == CompleteType.press)
        {
            if (goalButton.IsPressed())
            {
                booIsComplete = true;
            }
        }
        else if (completeType == CompleteType.havingData)
        {
            if (goalButton.IsHavingData())
            {
                booIsComplete = true;
            }
        }
        else if (completeType == CompleteType.pressAndConfirm)
        {
            // The press hides the mask but does not finish the step; completion waits until any
            // message box closes.
            if (goalButton.IsPressed())
            {
                mask.Hide(true);
                booEnableComplete = true;
            }
        }

        if (booEnableComplete || booIsComplete)
        {
            finger.Hide(true);
            // Disabling runs OnDisable. For press and havingData, booIsComplete is already true,
            // so SetComplete runs there. For pressAndConfirm it is still false, and the coroutine,
            // which keeps running on a disabled component, ends the step.
            enabled = false;
            if (booEnableComplete)
            {
                StartCoroutine(waitForConfirm());
            }
        }
    }

    public override void Initailize()
    {
        menu = menuFacade.GetMenu(menuType);
        if(startButtonType != MenuFacade.MenuButtonType.none)
        {
            startButton = menuFacade.GetMenuButton(menu, startButtonType, startButtonIndex);
        }
        if (goalButtonType != MenuFacade.MenuButtonType.none)
        {
            goalButton = menuFacade.GetMenuButton(menu, goalButtonType, goalButtonIndex);
        }
    }

    private void SetComplete()
    {
        if (textID != -1 && menu!=null && menu.InfoBoard != null)
        {
            menu.InfoBoard.LockInTutorialState = false;
        }
        finger.Hide(true);
        menu.EnableAllInput();
        menuFacade.EnableAllSubMenuButton();
    }

    IEnumerator waitForConfirm()
    {
        // One frame is skipped so a message box opened by the press can report IsShowing.
        yield return 0;
        if (MessageBox.Instance.IsShowing && menu.InfoBoard != null)
        {
            menu.InfoBoard.SetTutorialText(TextTable.get_UITextByID(confirmTextID));
        }
        while (MessageBox.Instance.IsShowing)
        {
            yield return 0;
        }
        booIsComplete = true;
        SetComplete();
    }
    public enum CompleteType
    {
        press,
        havingData,
        pressAndConfirm,
    }
}
