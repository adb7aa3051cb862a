/*
 * A button that becomes selected on a tap and stays selected until HideSelected clears it. Every
 * tap plays soundType, but only the first selection calls the base selection, switches the icon
 * and raises selectedEvent.
 */
using UnityEngine;

public class SelectableTwoStateButton : SelectableIconButton {
	public delegate void SelectedDelegate();
	public SelectedDelegate selectedEvent;
	private bool booIsSelecting = false;

	public MenuSoundType soundType = MenuSoundType.click;

	protected override void OnDestroy() {
		base.OnDestroy();
		selectedEvent = null;
	}

	public override void HideSelected() {
		ChangeIcon(0, 0, 0);	
		booIsSelecting = false;
	}

	public override void set_Selected() {
		MenuSoundManager.instance.PlayMenuSound(soundType);
		if (!booIsSelecting) {
			base.set_Selected();
			ChangeIcon(0, 0, 1);
			booIsSelecting = true;
			if (selectedEvent != null) {
				selectedEvent();
			}
		}
	}

	public override bool IsSelecting() {
		return booIsSelecting;
	}

	public override void ProcessInput(ref POINTER_INFO ptr) {
		// Only TAP events count; other pointer events are ignored.
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) {
			return;
		}
		set_Selected();
	} 
}
