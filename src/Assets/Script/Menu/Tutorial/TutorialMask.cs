/*
 * Drives a mask whose hole follows the finger. Update puts the hole at the finger's x and upOffset
 * above its y, keeping the hole's z from Awake. SetHoleSize scales the hole and first shows the
 * mask if it is hidden, so even a size of 0 activates it.
 */
using UnityEngine;

/// <summary>
/// 可當作一個空心模糊leader<br />
/// 設定其手指和洞洞的位置, 手指靠近底部的話會觸發位移<br />
/// 改變size可以讓洞洞變大縮小, 透過Hide來控制Mask使用
/// </summary>
public class TutorialMask : MonoBehaviour
{
    public Transform holeTrans;
    public Transform fingerTrans;
    public float upOffset = 50;

    private GameObject myGameObject;
    private Vector3 curHolePos = Vector3.zero;

    void Awake()
    {
        myGameObject = gameObject;
        curHolePos = holeTrans.position;
    }

    void Update()
    {
        curHolePos.x = fingerTrans.position.x;
        curHolePos.y = fingerTrans.position.y + upOffset;
        holeTrans.position = curHolePos;
    }

    public void Hide(bool hideState)
    {
        myGameObject.SetActive(!hideState);
    }

    public bool IsHiden()
    {
        // Also reports hidden when a parent is inactive, since it checks activeInHierarchy.
        return !myGameObject.activeInHierarchy;
    }

    public void SetHoleSize(float size)
    {
        if (IsHiden())
        {
            Hide(false);
        }
        holeTrans.localScale = Vector3.one * size;
    }
}
