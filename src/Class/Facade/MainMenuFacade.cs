/*
 * Exposes the main menu's buttons as GoToSubMenuButton and reports initialization as finished
 * right away. Its EnableAllInput and StopAllInput do not call the base versions, so they switch
 * only the buttons in menuButton and leave the back-to-main button alone.
 */
using UnityEngine;

public class MainMenuFacade : SubMenuFacade
{
    public GoToSubMenuButton[] menuButton;

    public override IMenuButton[] GoToSubMenuButton
    {
        get
        {
            return menuButton;
        }
    }

    public override bool IsFinishInitailize()
    {
        return true;
    }

    public override void EnableAllInput()
    {
        for (int i = 0; i < menuButton.Length; i++)
        {
            menuButton[i].EnableInput();
        }
    }
    public override void StopAllInput()
    {
        for (int i = 0; i < menuButton.Length; i++)
        {
            menuButton[i].StopInput();
        }
    }
}
