/*
 * Base drop target that accepts an EZ GUI drag only when the dragged DraggableIconButton's
 * IconType is listed, and passes only drop events on to ProcessDrop for subclasses.
 */
using UnityEngine;

public class IconDropBoard : MonoBehaviour
{
    /// <summary>
    /// Defaults to one entry holding Equip, the first enum value; an empty array accepts nothing.
    /// </summary>
    public DraggableIconButton.IconType[] allowedTypes = new DraggableIconButton.IconType[1];

    private void OnEZDragDrop(EZDragDropParams parms)
    {
        DraggableIconButton dragIconButton = (parms.dragObj as IEZDragDrop).Data as DraggableIconButton;
        bool booIsAllowed = false;
        for (int i = 0; i < allowedTypes.Length; i++)
        {
            if (dragIconButton.iconType == allowedTypes[i])
            {
                booIsAllowed = true;
            }
        }

        if (!booIsAllowed)
        {
            return;
        }

        if (parms.evt == EZDragDropEvent.ON_DROP)
        {
            ProcessDrop(parms);
        }
    }

    public virtual void ProcessDrop(EZDragDropParams parms)
    {
    }
}
