/*
 * Builds a grid of verticleNum by horizontalNum position containers under this object, puts a copy
 * of iconPrefab in each, and hands the resulting transforms to set_CustomIcon for subclasses to
 * finish. Containers step leftward in x and upward in y from the local origin. The whole grid is
 * then shifted so that the cell chosen by posAnchor sits at the origin. When GroupMemberNum is
 * above zero, set_Group packs each run of that many containers under a group object at the centre
 * of their bounds, and the group transforms go to set_CustomIcon instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class PositionSetterFace : MonoBehaviour
{
    /// <summary>
    /// With lastPos, the first-built cell, whose icon has the highest number, stays at the local
    /// origin. With firstPos, the last-built cell moves there, and with center, the middle of the
    /// grid does.
    /// </summary>
    [System.Serializable]
    public enum PosAnchor { lastPos = 0, center, firstPos };
    /// <summary>
    /// additional setting for build icons' position 
    /// </summary>
    public GameObject iconPrefab;
    /// <summary>
    /// Optional; when null, each container is a bare new GameObject.
    /// </summary>
    public GameObject positionPrefab;
    /// <summary>
    /// When true, the grid is filled column by column instead of row by row, which changes the
    /// order used for icon numbers and grouping.
    /// </summary>
    public bool verticleFirst = false;
    public PosAnchor posAnchor = PosAnchor.lastPos;

    /// <summary>
    /// how many icon in one group.
    /// both edge member of group will setted to edge of group.
    /// </summary>
    public int GroupMemberNum = 0;

    /// <summary>
    /// to set iconPrefab's position on the screen.
    /// make sure that your width and height are same with icon's width and height.
    /// </summary>
    public float iconWidth = 64;
    public float iconHeight = 64;

    /// <summary>
    /// The step between cells is icon size plus border: with the defaults, 64 + 10 = 74 vertically
    /// and 64 + 15 = 79 horizontally.
    /// </summary>
    public float verticleBorder = 10;
    public float horizontalBorder = 15;

    /// <summary>
    /// The grid holds verticleNum times horizontalNum cells, so 16 with the defaults.
    /// </summary>
    public int verticleNum = 4;
	public int horizontalNum = 4;


    public void Set_Icon()
    {
        // Clear destroys only direct children, and through Destroy, so the old objects still exist
        // until the end of the frame while the new grid is built.
        Clear();
        set_Position();
    }

    public void Clear()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    public void set_Position()
    {
        // bornPos is only the spawn point passed to Instantiate, because BuildPositionObject sets
        // the local position right after.
        Vector3 bornPos = transform.localPosition;
        Vector3 localPos = Vector3.zero;

        float yOffset = iconHeight + verticleBorder;
        float xOffset = iconWidth + horizontalBorder;

        List<Transform> allIconTransform = new List<Transform>();

        if (verticleFirst)
        {
            for (int i = 0; i < horizontalNum; i++)
            {
                // With the defaults, the cell at i = 1, j = 2 lands at x = -79, y = 148 before the
                // anchor shift.
                localPos.x = - i * xOffset;
                for (int j = 0; j < verticleNum; j++)
                {
                    localPos.y = j * yOffset;
                    GameObject posContainer = BuildPositionObject(bornPos, localPos);
                    allIconTransform.Add(posContainer.transform);
                    // Names count down from the grid size, so the first container built is pos_4.4
                    // in the default 4 by 4 grid.
                    posContainer.name = ("pos_" + (horizontalNum - i) + "." + (verticleNum - j));
                }
            }
        }
        else
        {
            for (int i = 0; i < verticleNum; i++)
            {
                localPos.y = i * yOffset;
                for (int j = 0; j < horizontalNum; j++)
                {
                    localPos.x = - j * xOffset;
                    GameObject posContainer = BuildPositionObject(bornPos, localPos);
                    allIconTransform.Add(posContainer.transform);
                    posContainer.name = ("pos_" + (verticleNum - i) + "." + (horizontalNum - j));
                }
            }
        }

        int totalIconNum = allIconTransform.Count;

        // After the loops, localPos still holds the last cell's offset, which is (-237, 222) with
        // the defaults. firstPos shifts every cell by (237, -222) so that cell lands on the
        // origin, and center shifts every cell by half of that.
        if (posAnchor != PosAnchor.lastPos)
        {
            localPos *= -1;
            if (posAnchor == PosAnchor.center)
            {
                localPos *= 0.5f;
            }
        }

        for (int i = 0; i < totalIconNum; i++)
        {
            // The shift is applied before the icon is created, so the icon spawns at the
            // container's final world position.
            allIconTransform[i].localPosition += localPos;
            GameObject newIcon = Instantiate(iconPrefab, allIconTransform[i].position, allIconTransform[i].rotation) as GameObject;
            // Icon names count down, from totalIconNum for the first cell to 1 for the last.
            newIcon.name = ((totalIconNum - i) + "");
            newIcon.transform.parent = allIconTransform[i];
        }

        // set_Group returns null when GroupMemberNum is zero or less, and the ungrouped containers
        // are passed on instead.
        List<Transform> groupTransform = set_Group(allIconTransform);
        if (groupTransform != null)
        {
            set_CustomIcon(groupTransform);
        }
        else
        {
            set_CustomIcon(allIconTransform);
        }
    }

    /// <summary>
    /// this override function does nothing  
    /// </summary>
    /// <param name="iconTransforms">group transform</param>
    public virtual void set_CustomIcon(List<Transform> iconTransforms)
    {
    }

    /// <summary>
    /// Parents the container to this object and then sets its local position; a positionPrefab copy
    /// is spawned with identity rotation.
    /// </summary>
    private GameObject BuildPositionObject(Vector3 bornPos, Vector3 localPos)
    {
        GameObject posContainer = null;
        if (positionPrefab != null)
        {
            posContainer =
                Instantiate(positionPrefab, bornPos, Quaternion.identity) as GameObject;
        }
        else
        {
            posContainer = new GameObject();
        }
        posContainer.transform.parent = transform;
        posContainer.transform.localPosition = localPos;
        return posContainer;
    }

    /// <summary>
    /// The group count uses integer division: 16 cells with GroupMemberNum 3 give 5 groups, and the
    /// 16th cell stays a direct child that is not returned. With fewer cells than GroupMemberNum,
    /// the result is an empty list, not null.
    /// </summary>
    private List<Transform> set_Group(List<Transform> iconTransforms)
    {
        int groupNum = 0;
        if (GroupMemberNum > 0)
        {
            groupNum = iconTransforms.Count / GroupMemberNum;
        }
        else
        {
            return null;
        }
        int nowGroupIndex = 0;
        int nowMemberNum = 0;
        GameObject[] iconGroup = new GameObject[groupNum];

        // x holds the smallest x, y the largest y, z the largest x and w the smallest y. The
        // starting values let the first member replace each of them.
        Vector4 groupBorder = new Vector4(float.MaxValue, float.MinValue,
                                          float.MinValue, float.MaxValue);

        foreach (Transform eTrans in iconTransforms)
        {
            if (nowMemberNum < GroupMemberNum)
            {
                nowMemberNum++;

                if (eTrans.localPosition.x < groupBorder.x)
                    groupBorder.x = eTrans.localPosition.x;

                if (eTrans.localPosition.y > groupBorder.y)
                    groupBorder.y = eTrans.localPosition.y;

                if (eTrans.localPosition.x > groupBorder.z)
                    groupBorder.z = eTrans.localPosition.x;

                if (eTrans.localPosition.y < groupBorder.w)
                    groupBorder.w = eTrans.localPosition.y;

                if (nowMemberNum >= GroupMemberNum)
                {
                    iconGroup[nowGroupIndex] = new GameObject();
                    // Group names count down, so the first group is Group_5 when there are 5
                    // groups.
                    iconGroup[nowGroupIndex].name = "Group_" + (groupNum - nowGroupIndex);

                    Vector3 groupPos = transform.localPosition;
                    // The group sits at the centre of its members' bounds, while its z is this
                    // object's own local z.
                    groupPos.x = (groupBorder.x + groupBorder.z) / 2f;
                    groupPos.y = (groupBorder.y + groupBorder.w) / 2f;

                    iconGroup[nowGroupIndex].transform.position = transform.position;
                    iconGroup[nowGroupIndex].transform.parent = transform;
                    iconGroup[nowGroupIndex].transform.localPosition = groupPos;
                    groupBorder = new Vector4(float.MaxValue, float.MinValue,
                                              float.MinValue, float.MaxValue);
                    nowMemberNum = 0;
                    nowGroupIndex++;
                }
            }
        }

        nowMemberNum = 0;
        nowGroupIndex = 0;
        // The second pass walks the cells in the same order, so each group receives exactly the
        // members its bounds were measured on. Assigning transform.parent keeps world positions,
        // so the cells do not move.
        foreach (Transform eTrans in iconTransforms)
        {
            if (nowMemberNum < GroupMemberNum && nowGroupIndex < groupNum)
            {
                eTrans.parent = iconGroup[nowGroupIndex].transform;

                nowMemberNum++;

                if (nowMemberNum >= GroupMemberNum)
                {
                    nowMemberNum = 0;
                    nowGroupIndex++;
                }
            }
        }

        List<Transform> returnResult = new List<Transform>();
        for (int eGIndex = 0; eGIndex < iconGroup.Length; eGIndex++)
        {
            returnResult.Add(iconGroup[eGIndex].transform);
        }
        return returnResult;
    }
}
