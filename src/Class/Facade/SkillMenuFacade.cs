/*
 * Exposes the hero skill menu's equip icons, warehouse icons and pages, skill slots, plus button,
 * info board and character icons through the SubMenuFacade properties, reading each one through
 * heroSkillMenu on every access. EnableAllInput and StopAllInput run the base class first for the
 * back-to-main button. They then switch every group in the same fixed order, ending with the plus
 * button. The facade also forwards data refreshes to the manager and reports whether the current
 * character holds skill data at a slot index.
 */
using UnityEngine;

public class SkillMenuFacade : SubMenuFacade
{
    public HeroSkillMenuManager heroSkillMenu;

    public override IMenuButton[] WearingEquips
    {
        get
        {
            return heroSkillMenu.heroInfoUIController.equipIconManager.Icons;
        }
    }
    public override IMenuButton[] BagIcons
    {
        get
        {
            return heroSkillMenu.skillWarehouseUI.ItemIcons;
        }
    }
    public override IMenuButton[] BagPages
    {
        get
        {
            return heroSkillMenu.skillWarehouseUI.buttonPageMenu.Pages;
        }
    }
    public override IMenuButton[] SkillSlots
    {
        get
        {
            return heroSkillMenu.slotManager.Icons;
        }
    }
    public override IMenuButton PlusButton
    {
        get
        {
            return heroSkillMenu.plusButton;
        }
    }
    public override SelectingInfoBoard InfoBoard
    {
        get
        {
            return heroSkillMenu.selectingInfoBoard;
        }
    }
    public override int CharacterIconNum
    {
        get
        {
            return heroSkillMenu.characterMenu.ButtonList.Count;
        }
    }

    public override bool IsFinishInitailize()
    {
        return heroSkillMenu.IsFinishInitialize;
    }

    public override void EnableAllInput()
    {
        base.EnableAllInput();

        for (int i = 0; i < WearingEquips.Length; i++)
        {
            WearingEquips[i].EnableInput();
        }
        // Each property is read again on every loop step, so the counts and elements come from the
        // manager's current arrays.
        for (int i = 0; i < BagIcons.Length; i++)
        {
            BagIcons[i].EnableInput();
        }
        for (int i = 0; i < BagPages.Length; i++)
        {
            BagPages[i].EnableInput();
        }
        for (int i = 0; i < SkillSlots.Length; i++)
        {
            SkillSlots[i].EnableInput();
        }
        for (int i = 0; i < CharacterIconNum; i++)
        {
            GetCharacterIcon(i).EnableInput();
        }
        PlusButton.EnableInput();
    }
    public override void StopAllInput()
    {
        base.StopAllInput();

        for (int i = 0; i < WearingEquips.Length; i++)
        {
            WearingEquips[i].StopInput();
        }
        for (int i = 0; i < BagIcons.Length; i++)
        {
            BagIcons[i].StopInput();
        }
        for (int i = 0; i < BagPages.Length; i++)
        {
            BagPages[i].StopInput();
        }
        for (int i = 0; i < SkillSlots.Length; i++)
        {
            SkillSlots[i].StopInput();
        }
        for (int i = 0; i < CharacterIconNum; i++)
        {
            GetCharacterIcon(i).StopInput();
        }
        PlusButton.StopInput();
    }

    /// <summary>
    /// The index goes straight into the character menu's ButtonList, so it must be below
    /// CharacterIconNum.
    /// </summary>
    public IMenuButton GetCharacterIcon(int index)
    {
        return heroSkillMenu.characterMenu.ButtonList[index];
    }

    public bool IsHavingActiveSkill(int index)
    {
        // True when the current character's active skill slot at this index holds data; the index
        // must lie within activeSkillData.
        return heroSkillMenu.curCharacter.activeSkillData[index] == null ? false : true;
    }
    public void RefreshDataInMenu()
    {
        heroSkillMenu.RefreshDataInMenu();
    }
    /// <summary>
    /// The same test for passive skills; the index must lie within passiveSkillData.
    /// </summary>
    public bool IsHavingPassiveSkill(int index)
    {
        return heroSkillMenu.curCharacter.passiveSkillData[index] == null ? false : true;
    }
}
