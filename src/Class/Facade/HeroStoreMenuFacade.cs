/*
 * Exposes the hero store menu's equip icons, buy button, info board and character icons through
 * the SubMenuFacade properties, reading each one through heroStoreMenuManager on every access.
 * EnableAllInput and StopAllInput first handle the back-to-main button in the base class. They
 * then switch the equip icons, every character icon and the buy button, in that order.
 */
using UnityEngine;

public class HeroStoreMenuFacade : SubMenuFacade
{
    public HeroStoreMenuManager heroStoreMenuManager;

    public override IMenuButton[] WearingEquips
    {
        get
        {
            return heroStoreMenuManager.heroInfoUIController.equipIconManager.Icons;
        }
    }
    public override IMenuButton BuyButton
    {
        get
        {
            return heroStoreMenuManager.buyButton;
        }
    }
    public override SelectingInfoBoard InfoBoard
    {
        get
        {
            return heroStoreMenuManager.selectingInfoBoard;
        }
    }
    public override int CharacterIconNum
    {
        get
        {
            return heroStoreMenuManager.characterMenu.ButtonList.Count;
        }
    }

    public override bool IsFinishInitailize()
    {
        return heroStoreMenuManager.IsFinishInitialize;
    }

    public override void EnableAllInput()
    {
        base.EnableAllInput();

        // WearingEquips is read again on each loop step, so the loop always follows the array the
        // equip icon manager holds at that moment.
        for (int i = 0; i < WearingEquips.Length; i++)
        {
            WearingEquips[i].EnableInput();
        }
        for (int i = 0; i < CharacterIconNum; i++)
        {
            GetCharacterIcon(i).EnableInput();
        }
        BuyButton.EnableInput();
    }
    public override void StopAllInput()
    {
        base.StopAllInput();

        for (int i = 0; i < WearingEquips.Length; i++)
        {
            WearingEquips[i].StopInput();
        }
        for (int i = 0; i < CharacterIconNum; i++)
        {
            GetCharacterIcon(i).StopInput();
        }
        BuyButton.StopInput();
    }

    /// <summary>
    /// The index goes straight into the character menu's ButtonList, so it must be below
    /// CharacterIconNum.
    /// </summary>
    public IMenuButton GetCharacterIcon(int index)
    {
        return heroStoreMenuManager.characterMenu.ButtonList[index];
    }
}
