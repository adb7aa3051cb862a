/*
 * Shows dialog dialogID with text textID and icon iconID when enabled, and ends when the facade
 * fires the linked dialog event, optionally hiding the dialog first. Update keeps hideDialogButton
 * hidden exactly while nextDialogButton is active.
 */
using UnityEngine;

public class GameDialogStep : TutorialStep
{
	public int textID;
	public int iconID = 12;
    public int dialogID = 2;
	public bool hideDialog;

	void Awake()
	{
        enabled = false;
	}

	void OnEnable()
	{
		gameFacade.LinkDialogEvent(HideDialogEvent);
        gameFacade.ShowDialog(dialogID, textID, iconID);
		gameFacade.SetHintText(-1);
	}
	
	void Update()
	{
		if(gameFacade.nextDialogButton != null && gameFacade.nextDialogButton.activeInHierarchy != gameFacade.hideDialogButton.IsHidden)
			gameFacade.hideDialogButton.Hide(gameFacade.nextDialogButton.activeInHierarchy);
	}

	private void HideDialogEvent()
	{
		gameFacade.CancleDialogEvent();
		if(hideDialog)
			gameFacade.HideDialog();
		booIsComplete = true;
		enabled = false;
	}
}
