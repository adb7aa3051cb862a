/*
 * Lays out record buttons with the PositionSetterFace grid, then numbers every RecordButton under
 * this object with a fileSaveID, starting at 0 in GetComponentsInChildren order. ClearSetting
 * first removes the parent object of each existing RecordButton.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecordButtonSetterFace : PositionSetterFace, IPosSetterFace
{
    public void StartSetting()
    {
        ClearSetting();
        set_Position();
    }

    public void ClearSetting()
    {
        RecordButton[] recordButtons = GetComponentsInChildren<RecordButton>();
        if (recordButtons != null)
        {
            for (int i = 0; i < recordButtons.Length; i++)
            {
                // Destroy only takes effect at the end of the frame. Deactivating first keeps the
                // old buttons out of the GetComponentsInChildren call in set_CustomIcon, which
                // skips inactive objects by default.
                recordButtons[i].transform.parent.gameObject.SetActive(false);
                Destroy(recordButtons[i].transform.parent.gameObject);
            }
            System.GC.Collect();
            recordButtons = null;
        }
    }

    public override void set_CustomIcon(List<Transform> iconTransforms)
    {
        RecordButton[] recordButtons = GetComponentsInChildren<RecordButton>();
        for (int i = 0; i < recordButtons.Length; i++)
        {
            // Only active buttons are numbered, so the IDs run 0, 1, 2 and so on over the newly
            // built buttons.
            recordButtons[i].fileSaveID = i;
        }
    }
}
