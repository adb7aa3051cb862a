/*
 * Drop target for a single item slot that moves, swaps or places items through the slot manager.
 */
using UnityEngine;

public class ItemSlotDropBoard : IconDropBoard
{
    public ItemIcon slotIcon;
    public ItemSlotManager slotManager;

    public override void ProcessDrop(EZDragDropParams parms)
    {
        if (!slotIcon.IsEnableControl)
        {
            return;
        }
        ItemIcon dragIcon = (parms.dragObj as IEZDragDrop).Data as ItemIcon;
        // An item from another slot moves into an empty target and its source slot is cleared.
        // Dropping it back on its own slot does nothing, and an occupied target swaps items
        // between the two slots.
        if (dragIcon.itemState == ItemIcon.ItemState.inSlot)
        {
            if (slotManager.Get_SlotData(slotIcon.IndexInPage) == null)
            {
                if (slotIcon.IndexInPage != dragIcon.IndexInPage)
                {
                    slotManager.DropItemToSlot(dragIcon, slotIcon.IndexInPage);
                    slotManager.RemoveItemInSlot(dragIcon.IndexInPage);
                }
                return;
            }
            // Read before the source slot is overwritten with the target's item; it is then given
            // to the target icon.
            IItemData tempItem = dragIcon.ItemData;
            slotManager.DropItemToSlot(slotIcon, dragIcon.IndexInPage);
            dragIcon.set_Selected();
            slotIcon.ChangeItem(tempItem);
            slotManager.DropItemToSlot(slotIcon, slotIcon.IndexInPage);
            return;
        }
        // Items from outside the slots are placed here directly.
        this.slotManager.DropItemToSlot(dragIcon, this.slotIcon.IndexInPage);
    }
}
