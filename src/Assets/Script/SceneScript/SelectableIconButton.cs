/*
 * Icon button with a selected marker, coordinated through a SingleSelectionController.
 * booCurHideState is true while the button is unselected; set_Selected shows the marker and
 * HideSelected clears it.
 */
using UnityEngine;

public class SelectableIconButton : SuperIconButton
{
    [HideInInspector]
    public SingleSelectionController selectionController;
    [HideInInspector]
    public bool booCurHideState = true;    

    /// <summary>
    /// If the marker is already visible at start, the button begins selected.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if (booCurHideState && (properties != null))
        {
            booCurHideState = properties.IsHidden(PropertySprite.IconProperty.selected);
        }
    }

    /// <summary>
    /// Selects on PRESS; subclasses can react to a different event.
    /// </summary>
    public override void ProcessInput(ref POINTER_INFO ptr)
    {
        //input process
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.PRESS)
        {
            return;
        }
        set_Selected();
    }

    public override void Hide(bool hideState)
    {
        base.Hide(hideState);
        HideSelected();
    }

    public virtual void HideSelected()
    {
        if (booCurHideState == false)
        {
            if (properties != null)
            {
                properties.Hide(PropertySprite.IconProperty.selected, true);
            }
            booCurHideState = true;
        }
    }

    /// <summary>
    /// The controller hides the selections first and this marker is shown afterwards, so this
    /// button's marker ends up visible.
    /// </summary>
    public virtual void set_Selected()
    {
        if (selectionController != null)
        {
            selectionController.HideMySelection(true);
        }
        if (properties != null)
        {
            properties.Hide(PropertySprite.IconProperty.selected, false);
        }
        booCurHideState = false;
    }

    public virtual bool IsSelecting()
    {
        return !(booCurHideState);
    } 
}
