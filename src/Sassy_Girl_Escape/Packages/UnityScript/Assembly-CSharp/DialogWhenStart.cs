/*
 * Ends a dialog by hiding its box, then calls StateControl.AreaStartAfterDialog.
 */
using UnityEngine;

public class DialogWhenStart : ShowDialog
{
    public override void EndDialog()
    {
        isShow = false;
        GUICamera.DisableGUI(GUICamera.WindowID.DialogBox);
        StateControl.AreaStartAfterDialog();
    }
}
