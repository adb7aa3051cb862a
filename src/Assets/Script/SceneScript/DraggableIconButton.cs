/*
 * Selectable icon that can be dragged through a DragController and carries an IconType that drop
 * boards check. It keeps the sprite, animation and icon IDs it shows, so a drag image or
 * ChangeToCurIcon can reproduce them. It also keeps an empty flag that set_DragEnableByEmptyIcon
 * turns into drag permission, while StopDragForever overrides the other drag switches.
 */
using UnityEngine;

public class DraggableIconButton : SelectableIconButton
{
    public DragController dragController;
    /// <summary>
    /// Setting this field directly leaves the controller's PermitDrag as it is; the StopDragForever
    /// setter updates both.
    /// </summary>
    public bool booStopDragForever = false;
    public IconType iconType;
    /// <summary>
    /// Overlay that SetBlackDragging shows during a drag; it defaults to the black blend.
    /// </summary>
    public PropertySprite.IconProperty blackDraggingProperty = PropertySprite.IconProperty.blackBlend;
    protected int intCurIconID;
    protected int intCurAniID;
    protected int intCurSpriteID;
    protected bool booIsEmptyIcon = false;

    public enum IconType
    {
        Equip,
        Skill,
        Character,
        Props,
    }

    public bool StopDragForever
    {
        get
        {
            return booStopDragForever;
        }

        set
        {
            if (dragController != null)
            {
                dragController.PermitDrag = !(value);
            }
            booStopDragForever = value;
        }
    }

    public DragController DragControl
    {
        get
        {
            return dragController;
        }
    }
    public int IconID
    {
        get
        {
            return intCurIconID;
        }
    }
    public int AniID
    {
        get
        {
            return intCurAniID;
        }
    }
    public int SpriteID
    {
        get
        {
            return intCurSpriteID;
        }
    }
    public bool IsEmpty
    {
        get
        {
            return booIsEmptyIcon;
        }
    }

    /// <summary>
    /// Reports the drag button's state, or false when no controller is attached.
    /// </summary>
    public override bool IsDragging()
    {
        if (dragController != null)
        {
            return dragController.dragButton.IsDragging;
        }
        return false;
    }

    public void set_EnableDrag(bool state)
    {
        if (booStopDragForever)
        {
            return;
        }
        if (dragController != null)
        {
            dragController.PermitDrag = state;
        }
    }

    /// <summary>
    /// Permits drag only on a non-empty icon, so after ChangeToEmptyState this turns drag off.
    /// </summary>
    public void set_DragEnableByEmptyIcon()
    {
        if (booStopDragForever)
        {
            return;
        }
        set_EnableDrag(!booIsEmptyIcon);
    }

    public void SetBlackDragging(bool blackState)
    {
        if (properties != null)
        {
            properties.Hide(blackDraggingProperty, !(blackState));
        }
    }

    public void HideBlackBlend(bool hideState)
    {
        if (properties != null)
        {
            properties.Hide(PropertySprite.IconProperty.blackBlend, hideState);
        }
    }

    public virtual void ChangeToCurIcon()
    {
        ChangeIcon(intCurSpriteID, intCurAniID, intCurIconID);
    }

    /// <summary>
    /// Needs superIconSprite and properties assigned, because neither is null-checked here.
    /// </summary>
    public void ChangeToEmptyState()
    {
        superIconSprite.Hide(true);
        properties.HideAll(true);
        booIsEmptyIcon = true;
    }
}
