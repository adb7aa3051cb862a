/*
 * Central lookup for menu navigation. It holds each sub-menu facade and the sub-menu icon manager,
 * and maps a MenuType to its facade and a (menu, button type, index) triple to one IMenuButton.
 * Lookups return null when the menu, the button type or the requested collection is missing.
 * GetMenuButton therefore usually follows GetMenu, and callers must handle null. The last two
 * methods toggle input on all sub-menu buttons at once.
 */
using UnityEngine;


public class MenuFacade : MonoBehaviour
{

    public SubMenuIconManager subMenuIconManager;
    public SkillMenuFacade skillMenu;
    public HeroStoreMenuFacade heroStoreMenu;
    public TeamMenuFacade teamMenu;
    public EquipMenuFacade equipMenu;
    public EquipStoreMenuFacade equipStoreMenu;
    public MainMenuFacade mainMenu;

    /// <summary>
    /// Selects which facade GetMenu returns; none has no case and gives null.
    /// </summary>
    public enum MenuType
    {
        none, equip, equipStore, skill, heroStroe, team, mainMenu
    }

    /// <summary>
    /// The lowercase none is an alias with the same value as None, so both names work.
    /// </summary>
    public enum MenuButtonType
    {
        None, WearingEquips, BagIcons, BagPages, StoreIcons, StorePages, ResetStoreButton,
        PropsSlot, PlusButton, LeaveButtons, SkillSlots, BuyButton, SubMenuButton, GoToSubMenuButton, GotoMainButton,
        none = None
    }

    /// <summary>
    /// Fetched from the icon manager on every read, so loops re-query it on each pass.
    /// </summary>
    public IMenuButton[] SubMenuButton
    {
        get
        {
            return subMenuIconManager.get_Icons();
        }
    }

    /// <summary>
    /// Returns null for MenuType.none or any value not listed below.
    /// </summary>
    public SubMenuFacade GetMenu(MenuType menuType)
    {
        SubMenuFacade menu = null;

        switch (menuType)
        {
            case MenuType.skill:
                menu = skillMenu;
                break;
            case MenuType.heroStroe:
                menu = heroStoreMenu;
                break;
            case MenuType.team :
                menu = teamMenu;
                break;
            case MenuType.equip :
                menu = equipMenu;
                break;
            case MenuType.equipStore:
                menu = equipStoreMenu;
                break;
            case MenuType.mainMenu:
                menu = mainMenu;
                break;
        }
        return menu;
    }

    /// <summary>
    /// A null menu is rejected even for SubMenuButton, which does not use it. The index matters
    /// only for array-backed types and is not range-checked. Types without a case, such as None and
    /// GoToSubMenuButton, return null.
    /// </summary>
    public IMenuButton GetMenuButton(SubMenuFacade menu, MenuButtonType buttonType, int index)
    {
        if (menu == null)
        {
            Debug.LogWarning("menu == null, Please select the right menu.");
            return null;
        }
        IMenuButton button = null;

        switch (buttonType)
        {
            case MenuButtonType.WearingEquips:
                if (menu.WearingEquips != null)
                {
                    button = menu.WearingEquips[index];
                }
                break;
            case MenuButtonType.BagIcons:
                if (menu.BagIcons != null)
                {
                    button = menu.BagIcons[index];
                }
                break;
            case MenuButtonType.BagPages :
                if (menu.BagPages != null)
                {
                    button = menu.BagPages[index];
                }
                break;
            case MenuButtonType.StoreIcons:
                if (menu.StoreIcons != null)
                {
                    button = menu.StoreIcons[index];
                }
                break;
            case MenuButtonType.StorePages:
                if (menu.StorePages != null)
                {
                    button = menu.StorePages[index];
                }
                break;
            case MenuButtonType.ResetStoreButton:
                // Single-button types ignore the index argument.
                if (menu.ResetStoreButton != null)
                {
                    button = menu.ResetStoreButton;

                } break;
            case MenuButtonType.PropsSlot:
                if (menu.PropsSlot != null)
                {
                    button = menu.PropsSlot[index];
                }
                break;
            case MenuButtonType.PlusButton:
                if (menu.PlusButton != null)
                {
                    button = menu.PlusButton;
                }
                break;
            case MenuButtonType.LeaveButtons :
                if (menu.LeaveButtons != null)
                {
                    button = menu.LeaveButtons[index];
                }
                break;
            case MenuButtonType.SkillSlots:
                if(menu.SkillSlots != null)
                {
                    button = menu.SkillSlots[index];
                }
                break;
            case MenuButtonType.BuyButton:
                if (menu.BuyButton != null)
                {
                    button = menu.BuyButton;
                }
                break;
            // This case reads this facade's own sub-menu icons, not the menu that was passed in.
            case MenuButtonType.SubMenuButton:
                if (SubMenuButton != null)
                {
                    button = SubMenuButton[index];
                }
                break;
            case MenuButtonType.GotoMainButton:
                // The main button is looked up lazily on first request. If FindGoToMainButton
                // still finds none, only a log entry is written and null is returned.
                if(menu.GoToMainButton == null)
                {
                    menu.FindGoToMainButton();
                }

                if(menu.GoToMainButton == null)
                {
                    Debug.Log("menu.GoToMainButton");
                }
                button = menu.GoToMainButton;
                break;
        }
        return button;
    }

    /// <summary>
    /// Enables each sub-menu icon, then StopAllSubMenuButton below disables them again; both leave
    /// the sub-menus' own buttons untouched.
    /// </summary>
    public void EnableAllSubMenuButton()
    {
        for (int i = 0; i < SubMenuButton.Length; i++)
        {
            SubMenuButton[i].EnableInput();
        }
    }

    public void StopAllSubMenuButton()
    {
        for (int i = 0; i < SubMenuButton.Length; i++)
        {
            SubMenuButton[i].StopInput();
        }
    }
}
