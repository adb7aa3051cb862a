/*
 * Ends a dialog by hiding its box, then calls StateControl's PlayerReadyGo.
 */
using UnityEngine;

public class DialogWhenEnd : ShowDialog
{
    public override void EndDialog()
    {
        isShow = false;
        GUICamera.DisableGUI(GUICamera.WindowID.DialogBox);
        StateControl.Instance.PlayerReadyGo();
    }
}
