/*
 * Drop board that calls the dragged ItemIcon's dropEvent once when the icon's itemState is one of
 * processStates.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class ItemIconDropBoard : FrontBackIconDropBoard
{
	//the state can be processed
	public ItemIcon.ItemState[] processStates;

	public override void ProcessDrop(EZDragDropParams parms)
	{
		ItemIcon iconButton = (parms.dragObj as IEZDragDrop).Data as ItemIcon;

		for (int i = 0; i < processStates.Length; i++)
		{
			if (iconButton.itemState == processStates[i])
			{
				iconButton.dropEvent(iconButton);
				break;
			}
		}
	}
}
