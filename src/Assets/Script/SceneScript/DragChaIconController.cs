/*
 * Drag check for character icons that replaces the selected-only check of DragIconController.
 * Dragging an unselected icon selects it, and only a mostly horizontal drag starts the icon drag.
 */
using UnityEngine;

public class DragChaIconController : DragIconController
{
    public DragChaIconController() //empty constructor
    {
    }
    public override void CheckDrag(ref POINTER_INFO ptr)
    {
        if (BaseButton.StopAllInput)
        {
            return;
        }

        if (!booPermitDrag)
        {
            return;
        }

        if (ptr.evt != POINTER_INFO.INPUT_EVENT.DRAG)
        {
            return;
        }

        //set this button selected when dragging it
        if (draggableIconButton.IsSelecting() == false)
        {
            draggableIconButton.set_Selected();
            Debug.Log("set_Selected()");
        }

        // Offset from the press point: dx 30 and dy 10 with minDragDistance 20 start a drag, while
        // dx 15 (too short) or dy 40 (too vertical) do not; when |dx| equals |dy|, the drag is
        // allowed.
        deltaDisVec = ptr.devicePos - ptr.origPos;
        if (Mathf.Abs(deltaDisVec.x) < Mathf.Abs(deltaDisVec.y) || Mathf.Abs(deltaDisVec.x) < minDragDistance)
        {
            return;
        }

        SetDrag();
    }
}
