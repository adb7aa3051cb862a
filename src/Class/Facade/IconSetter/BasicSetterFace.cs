/*
 * Lays out icons with the PositionSetterFace grid, then sets the frameID of each
 * EmptyIconController found under the placed transforms. The frameID is either counted down by
 * index or copied from an EmptyIconSetter on the same transform. StartSetting first destroys every
 * child object that carries an EmptyIconSetter and only then builds the layout again.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconSetterFace : PositionSetterFace, IPosSetterFace
{
    public bool setEmptyIDByIndex = false;
    public bool enableSet = true;

    public void StartSetting()
    {
        ClearSetting();
        set_Position();
    }

    public override void set_CustomIcon(List<Transform> iconTransforms)
    {
        for (int i = 0; i < iconTransforms.Count; i++)
        {
            EmptyIconController emptyIcon = iconTransforms[i].GetComponentInChildren<EmptyIconController>();
            if (emptyIcon != null)
            {
                if (setEmptyIDByIndex)
                {
                    // Counts down from the list length: with 4 transforms, the frame IDs are 4, 3,
                    // 2 and 1.
                    emptyIcon.frameID = iconTransforms.Count - i;
                }
                else
                {
                    EmptyIconSetter emptyIconID = iconTransforms[i].GetComponent<EmptyIconSetter>();
                    if (emptyIconID != null)
                    {
                        // Without an EmptyIconSetter on the transform, the frameID is left
                        // unchanged and only a log line is written.
                        emptyIcon.frameID = emptyIconID.emptyFrameID;
                    }
                    else
                    {
                        Debug.Log("baseIconIDSetter == null");
                    }
                }
            }
        }
    }

    public void ClearSetting()
    {
        EmptyIconSetter[] EmptyIconSetters = GetComponentsInChildren<EmptyIconSetter>();
        if (EmptyIconSetters != null)
        {
            for (int i = 0; i < EmptyIconSetters.Length; i++)
            {
                // DestroyImmediate removes the objects before set_Position runs in the same call,
                // rather than at the end of the frame as Destroy would.
                DestroyImmediate(EmptyIconSetters[i].gameObject);
            }
            System.GC.Collect();
            EmptyIconSetters = null;
        }
    }
}
