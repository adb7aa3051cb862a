/*
 * Plays a scripted dialog from parallel arrays of IDs. ShowDialogs opens the box at entry 0, each
 * Click advances one entry, and the subclass's EndDialog runs after the last entry.
 */
using UnityEngine;

public abstract class ShowDialog : MonoBehaviour {
    public int[] DialogName = new int[0];
    public int[] DialogString = new int[0];
    public int[] DialogIcon = new int[0];
    public int[] DialogPlace = new int[0];
    
    private int dialogNext = 1;
    /// <summary>
    /// The number of entries in use; it must not exceed any array's length, and 0 ends the dialog
    /// at once.
    /// </summary>
    public int DialogSize = 0;
    public bool isShow = false;

    public void ShowDialogs()
    {
        isShow = true;
        GUICamera.ShowGUI(GUICamera.WindowID.DialogBox);
        if (DialogSize > 0)
            GUIDialog.ShowString(DialogName[0],DialogString[0],DialogPlace[0],DialogIcon[0]);
        else
            EndDialog();
        dialogNext = 1;
    }

    public void Click()
    {
        if (!isShow)
            return;
        if (dialogNext >= DialogSize )
        {
            // A false return keeps the dialog open so the next Click tries again; the same holds
            // when advancing an entry.
            if( GUIDialog.ShowString())
                EndDialog();
        }
        else
        {
            if (GUIDialog.ShowString(DialogName[dialogNext], DialogString[dialogNext], DialogPlace[dialogNext], DialogIcon[dialogNext]))
                dialogNext++;
        }
    }
    
    public abstract void EndDialog();
}
