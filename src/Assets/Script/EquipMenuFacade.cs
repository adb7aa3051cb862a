/*
 * Exposes the equipment-change menu's buttons, which a ChangeEquipMenuManager holds, through the
 * SubMenuFacade properties so that generic menu code can reach them. Each property walks the
 * manager's references again on every read, so nothing is cached and changeEquipMenuManager must
 * be assigned before any property is used. EnableAllInput and StopAllInput first run the base
 * version. They then switch input on or off for each worn-equipment icon, bag icon, bag page,
 * props slot and character icon, and for the plus button.
 */
using UnityEngine;

public class EquipMenuFacade : SubMenuFacade
{
    /// <summary>
    /// Every property and both input methods read through this manager, so it must be set before
    /// the facade is used.
    /// </summary>
    public ChangeEquipMenuManager changeEquipMenuManager;

    public override IMenuButton[] WearingEquips
    {
        get
        {
            return changeEquipMenuManager.heroInfoUIController.equipIconManager.Icons;
        }
    }

    public override IMenuButton[] BagIcons
    {
        get
        {
            return changeEquipMenuManager.bag.ItemIcons;
        }
    }

    public override IMenuButton[] BagPages
    {
        get
        {
            return changeEquipMenuManager.bag.buttonPageMenu.Pages;
        }
    }

    public override IMenuButton[] PropsSlot
    {
        get
        {
            return changeEquipMenuManager.propsSlotManager.Icons;
        }
    }

    public override IMenuButton PlusButton
    {
        get
        {
            return changeEquipMenuManager.plusButton;
        }
    }

    public override SelectingInfoBoard InfoBoard
    {
        get
        {
            return changeEquipMenuManager.selectingInfoBoard;
        }
    }

    /// <summary>
    /// The number of character buttons, read live from the character menu's list each time, so it
    /// follows any buttons added later.
    /// </summary>
    public override int CharacterIconNum
    {
        get
        {
            return changeEquipMenuManager.characterMenu.ButtonList.Count;
        }
    }

    public override bool IsFinishInitailize()
    {
        return changeEquipMenuManager.IsFinishInitialize;
    }

    public override void EnableAllInput()
    {
        base.EnableAllInput();

        // The array properties are read again on each pass of the loop, so every access walks the
        // manager chain.
        for (int i = 0; i < WearingEquips.Length; i++)
        {
            WearingEquips[i].EnableInput();
        }

        for (int i = 0; i < BagIcons.Length; i++)
        {
            BagIcons[i].EnableInput();
        }

        for (int i = 0; i < BagPages.Length; i++)
        {
            BagPages[i].EnableInput();
        }

        for (int i = 0; i < PropsSlot.Length; i++)
        {
            PropsSlot[i].EnableInput();
        }

        // There is no character-icon array, so this loop indexes through GetCharacterIcon up to
        // the live count.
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

        for (int i = 0; i < PropsSlot.Length; i++)
        {
            PropsSlot[i].StopInput();
        }

        for (int i = 0; i < CharacterIconNum; i++)
        {
            GetCharacterIcon(i).StopInput();
        }
        PlusButton.StopInput();
    }

    /// <summary>
    /// The index must lie between 0 and CharacterIconNum - 1, because it goes straight into the
    /// character menu's button list.
    /// </summary>
    public IMenuButton GetCharacterIcon(int index)
    {
        return changeEquipMenuManager.characterMenu.ButtonList[index];
    }
}
