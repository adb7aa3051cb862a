/*
 * Lays out icons with the PositionSetterFace grid and registers every placed transform with
 * scrollList as a list item, in reverse order of placement. ClearSetting destroys every descendant
 * of this object before a new layout is built.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuIconSetterFace : PositionSetterFace, IPosSetterFace
{
    public UIScrollList scrollList;

    public void StartSetting()
    {
        ClearSetting();
        set_Position();
    }

    public void ClearSetting()
    {
        Transform[] childTransform = GetComponentsInChildren<Transform>();
        // Starting at 1 skips this object's own Transform, which GetComponentsInChildren returns
        // first.
        for (int i = 1; i < childTransform.Length; i++)
        {
            if (childTransform[i] != null)
                Destroy(childTransform[i].gameObject);
        }
    }

    public override void set_CustomIcon(List<Transform> itemTransforms)
    {
        int num = itemTransforms.Count;
        scrollList.sceneItems = new GameObject[num];

        for (int i = 0; i < num; i++)
        {
            // Reversed order: with 3 items, sceneItems[0] gets the last placed transform and
            // sceneItems[2] the first.
            itemTransforms[num - i - 1].gameObject.AddComponent<UIListItemContainer>();
            itemTransforms[num - i - 1].gameObject.layer = 8;
            scrollList.sceneItems[i] = itemTransforms[num - i - 1].gameObject;
        }
    }
}
