/*
 * A step that completes on any press of blockButton. OnEnable hooks the touch handler, moves the
 * button to (0, 0, 0.5), closes the mask hole and shows the arrow and text. A press marks the step
 * complete and disables it. OnDisable then moves the button 10000 units up and hides the arrow.
 */
using UnityEngine;
/// <summary>
/// 當作某個物件事件會發生時的訊號
/// </summary>
public class TouchScreenStep : TutorialStep
{
    public int textID = -1;
    public UIButton blockButton;
    public GameObject arrow;
    public MenuFacade.MenuType menuType;

    protected SubMenuFacade menu;

    void Awake()
    {
        enabled = false;
    }

    void OnDisable()
    {
        if (blockButton != null)
        {
            blockButton.transform.position = Vector3.up * 10000;
        }
        if (booIsComplete)
        {
            // The handler is removed only after completion, so disabling early leaves it attached.
            blockButton.RemoveInputDelegate(this.TouchEvent);
        }
        if (arrow != null)
        {
            arrow.SetActive(false);
        }
    }

    void OnEnable()
    {
        blockButton.AddInputDelegate(this.TouchEvent);
        blockButton.transform.position = Vector3.forward * 0.5f;
        mask.SetHoleSize(0);
        if (arrow != null)
        {
            arrow.SetActive(true);
        }
        if (menu != null && menu.InfoBoard != null)
        {
            menu.InfoBoard.SetTutorialText(TextTable.get_UITextByID(textID));
        }
    }

    public override void Initailize()
    {
        menu = menuFacade.GetMenu(menuType);
    }

    void TouchEvent(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            booIsComplete = true;
            enabled = false;
        }
    }
}
