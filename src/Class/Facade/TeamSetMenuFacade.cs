/*
 * Exposes the team set menu's leave-team buttons and character icons through the SubMenuFacade
 * properties, reading them from teamSetMenuManager, and takes initialization state from that
 * manager. EnableAllInput and StopAllInput handle the back-to-main button in the base class, then
 * the leave buttons, then each character icon.
 */
using UnityEngine;

public class TeamMenuFacade : SubMenuFacade
{
    public TeamSetMenuManager teamSetMenuManager;

    public override IMenuButton[] LeaveButtons
    {
        get
        {
            return teamSetMenuManager.leaveTeamButtons;
        }
    }
    public override int CharacterIconNum
    {
        get
        {
            return teamSetMenuManager.characterMenu.ButtonList.Count;
        }
    }

    public override bool IsFinishInitailize()
    {
        return teamSetMenuManager.IsFinishInitialize;
    }

    public override void EnableAllInput()
    {
        base.EnableAllInput();

        for (int i = 0; i < LeaveButtons.Length; i++)
        {
            LeaveButtons[i].EnableInput();
        }
        for (int i = 0; i < CharacterIconNum; i++)
        {
            GetCharacterIcon(i).EnableInput();
        }
    }
    public override void StopAllInput()
    {
        base.StopAllInput();

        for (int i = 0; i < LeaveButtons.Length; i++)
        {
            LeaveButtons[i].StopInput();
        }
        for (int i = 0; i < CharacterIconNum; i++)
        {
            GetCharacterIcon(i).StopInput();
        }
    }

    /// <summary>
    /// The index goes straight into the character menu's ButtonList, so it must be below
    /// CharacterIconNum.
    /// </summary>
    public IMenuButton GetCharacterIcon(int index)
    {
        return teamSetMenuManager.characterMenu.ButtonList[index];
    }
}
