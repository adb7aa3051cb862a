/*
 * Exposes the equipment store's buttons, which an EquipStoreMenuManager holds, through the
 * SubMenuFacade properties: the bag and store icons and pages, the reset button, the info board
 * and the character buttons. Properties the class does not override, such as WearingEquips or
 * PlusButton, keep the base class values. Each property reads through the manager on every access.
 * EnableAllInput and StopAllInput first call the base version, then toggle each bag and store
 * icon, each page button, each character icon and the reset button.
 */
using UnityEngine;

public class EquipStoreMenuFacade : SubMenuFacade
{
    /// <summary>
    /// Every override reads through this manager, so it must be assigned before the facade is used.
    /// </summary>
    public EquipStoreMenuManager equipStoreMenuManager;

    public override IMenuButton[] BagIcons
    {
        get
        {
            return equipStoreMenuManager.bag.ItemIcons;
        }
    }

    public override IMenuButton[] StoreIcons
    {
        get
        {
            return equipStoreMenuManager.store.ItemIcons;
        }
    }

    public override IMenuButton[] BagPages
    {
        get
        {
            return equipStoreMenuManager.bag.buttonPageMenu.Pages;
        }
    }

    public override IMenuButton[] StorePages
    {
        get
        {
            return equipStoreMenuManager.store.buttonPageMenu.Pages;
        }
    }

    public override IMenuButton ResetStoreButton
    {
        get
        {
            return equipStoreMenuManager.resetStoreButton;
        }
    }

    /// <summary>
    /// Reads the manager's field selectingInfoBorad, spelled as the manager declares it.
    /// </summary>
    public override SelectingInfoBoard InfoBoard
    {
        get
        {
            return equipStoreMenuManager.selectingInfoBorad;
        }
    }


    /// <summary>
    /// The count is read live from the character menu's button list, so the loops below follow its
    /// current size.
    /// </summary>
    public override int CharacterIconNum
    {
        get
        {
            return equipStoreMenuManager.characterMenu.ButtonList.Count;
        }
    }

    public override bool IsFinishInitailize()
    {
        return equipStoreMenuManager.IsFinishInitialize;
    }

    public override void EnableAllInput()
    {
        base.EnableAllInput();

        for (int i = 0; i < BagIcons.Length; i++)
        {
            BagIcons[i].EnableInput();
        }

        for (int i = 0; i < StoreIcons.Length; i++)
        {
            StoreIcons[i].EnableInput();
        }

        for (int i = 0; i < BagPages.Length; i++)
        {
            BagPages[i].EnableInput();
        }

        for (int i = 0; i < StorePages.Length; i++)
        {
            StorePages[i].EnableInput();
        }

        // Character buttons are reached only by index through GetCharacterIcon, up to the live
        // count.
        for (int i = 0; i < CharacterIconNum; i++)
        {
            GetCharacterIcon(i).EnableInput();
        }

        ResetStoreButton.EnableInput();
    }

    public override void StopAllInput()
    {
        base.StopAllInput();

        for (int i = 0; i < BagIcons.Length; i++)
        {
            BagIcons[i].StopInput();
        }

        for (int i = 0; i < StoreIcons.Length; i++)
        {
            StoreIcons[i].StopInput();
        }

        for (int i = 0; i < BagPages.Length; i++)
        {
            BagPages[i].StopInput();
        }

        for (int i = 0; i < StorePages.Length; i++)
        {
            StorePages[i].StopInput();
        }

        for (int i = 0; i < CharacterIconNum; i++)
        {
            GetCharacterIcon(i).StopInput();
        }

        ResetStoreButton.StopInput();
    }

    /// <summary>
    /// The index must be between 0 and CharacterIconNum - 1, because it is passed straight to the
    /// button list's indexer.
    /// </summary>
    public IMenuButton GetCharacterIcon(int index)
    {
        return equipStoreMenuManager.characterMenu.ButtonList[index];
    }
}
