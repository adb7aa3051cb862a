/*
 * Defines the common base for menu facades, which expose a menu's buttons as IMenuButton values so
 * other code can reach them without knowing the concrete menu manager. Every property except
 * GoToMainButton is virtual and returns null, or 0 for CharacterIconNum, until a subclass
 * overrides it. The one piece of state shared by all facades is goToMainButton. EnableAllInput,
 * StopAllInput and OnDestroy look it up through FindGoToMainButton when the Inspector left it
 * unassigned, then enable or stop it.
 */
using UnityEngine;

public abstract class SubMenuFacade : MonoBehaviour
{
    public GoToSubMenuButton goToMainButton;

    /// <summary>
    /// These defaults mean a facade without that kind of button answers null, so callers that go
    /// through the base type must check for null before looping.
    /// </summary>
    public virtual IMenuButton[] WearingEquips
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton[] BagIcons
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton[] BagPages
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton[] StoreIcons
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton[] StorePages
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton ResetStoreButton
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton[] PropsSlot
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton PlusButton
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton[] LeaveButtons
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton[] SkillSlots
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton BuyButton
    {
        get
        {
            return null;
        }
    }
    public virtual IMenuButton[] GoToSubMenuButton
    {
        get
        {
            return null;
        }
    }
    public IMenuButton GoToMainButton
    {
        get
        {
            return goToMainButton;
        }
    }
    public virtual SelectingInfoBoard InfoBoard
    {
        get
        {
            return null;
        }
    }
    public virtual int CharacterIconNum
    {
        get
        {
            return 0;
        }
    }

    public abstract bool IsFinishInitailize();

    /// <summary>
    /// Re-enables the back-to-main button when this menu goes away, so a StopAllInput issued by
    /// this menu does not leave that button stopped.
    /// </summary>
    protected void OnDestroy()
    {
        if (goToMainButton == null)
        {
            FindGoToMainButton();
        }
        // The null check lets destruction go ahead even when the lookup found no button.
        if (goToMainButton != null)
            goToMainButton.EnableInput();
    }

    public virtual void EnableAllInput()
    {
        if (goToMainButton == null)
        {
            FindGoToMainButton();
        }
        goToMainButton.EnableInput();
        
    }
    public virtual void StopAllInput()
    {
        if (goToMainButton == null)
        {
            FindGoToMainButton();
        }
        goToMainButton.StopInput();
    }

    public void FindGoToMainButton()
    {
        // When MenuDataCenter.instance is null, nothing is searched and goToMainButton stays as it
        // was.
        if (MenuDataCenter.instance != null)
        {
            // The button must sit under a child named BackToMainController of MenuDataCenter's
            // parent, so both objects have to share that parent in the hierarchy.
            Transform buttonParent = MenuDataCenter.instance.transform.parent.FindChild("BackToMainController");
            if (buttonParent == null)
                Debug.Log("buttonParent == null");
            goToMainButton = buttonParent.GetComponentInChildren<GoToSubMenuButton>();
        }
    }
}
