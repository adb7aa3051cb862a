/*
 * A submenu icon that takes its input through panelButton, selects itself on press, and raises
 * selectingEvent on every selection. BringInMenu shows the button's panel through its panel
 * manager and marks the icon selected without a click sound.
 */
using UnityEngine;

public class SubMenuIcon : SelectableIconButton {
	public delegate void SelectingEvent();
	public SelectingEvent selectingEvent;
	public UIBtnChangePanel panelButton;
	public bool booIsSelecting;

	protected override void OnDestroy() {
		base.OnDestroy();
		selectingEvent = null;
	}

	protected override void Awake() {
		base.Awake();
		// StopInput and EnableInput switch this panel button's control on and off.
		inputDetectButton = panelButton;
	}

	public override void StopInput() {
		booEnableControl = false;
		inputDetectButton.controlIsEnabled = false;
	}

	public override void EnableInput() {
		booEnableControl = true;
		inputDetectButton.controlIsEnabled = true;
	}

	public override void HideSelected() {
		base.HideSelected();
		ChangeIcon(0, 0, 0);	
		booIsSelecting = false;
	}

	public override void set_Selected() {
		// There is no guard here, so each call raises selectingEvent again, even when the icon is
		// already selected.
		base.set_Selected();
		ChangeIcon(0, 0, 1);
		booIsSelecting = true;
		
		if (selectingEvent != null) {
			selectingEvent();
		}
	}

	public void BringInMenu() {
		panelButton.panelManager.BringIn(panelButton.panel);
		set_Selected();
	}

	public override bool IsSelecting() {
		return booIsSelecting;
	}

	public override void ProcessInput(ref POINTER_INFO ptr) {
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.PRESS) {
			return;
		}
		// A press on an already selected icon does nothing, not even the sound.
		if (!IsSelecting()) {
			set_Selected();
			MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);
		}
	}
}
