/*
 * Ties a base drag controller to the DraggableIconButton on its parent object. Awake finds the
 * button, and Start passes it to Initialize and subscribes StartDrag and EndDrag, so the parent
 * must already carry the button. Drags are checked only while the button is selected. A started
 * drag shows the button's current sprite, animation and icon IDs on the drag image and darkens the
 * original until the drag ends.
 */
using UnityEngine;

public class DragIconController : DragController
{
    protected DraggableIconButton draggableIconButton;

    private void Awake()
    {
        draggableIconButton = transform.parent.GetComponent<DraggableIconButton>();
        if (draggableIconButton == null)
        {
            Debug.LogWarning("draggableIconButton == null in " + gameObject.name);
            Debug.LogWarning(gameObject.transform.parent.gameObject.name);
        }
    }

    private void Start()
    {
        Initialize(draggableIconButton);
        this.startDragEvent += new StartDragEvent(StartDrag);
        this.endDragEvent += new EndDragEvent(EndDrag);
    }

    public override void CheckDrag(ref POINTER_INFO ptr)
    {
        if (!draggableIconButton.IsSelecting())
        {
            return;
        }
        base.CheckDrag(ref ptr);
    }

    public void EndDrag()
    {
        draggableIconButton.SetBlackDragging(false);
    }

    public void StartDrag()
    {
        dragButton.BeginDrag(draggableIconButton.SpriteID, draggableIconButton.AniID, draggableIconButton.IconID);
        draggableIconButton.SetBlackDragging(true);
    }
}
