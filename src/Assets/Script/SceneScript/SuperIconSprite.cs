/*
 * Shows one icon at a time out of several sprite variants keyed by spriteID. PlayAnim moves every
 * other variant to hidingLayer and shows the match as curIcon, creating it from elementPrefabs the
 * first time that spriteID is used. Hide(true) moves every variant to hidingLayer, while
 * Hide(false) restores only curIcon.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperIconSprite : MonoBehaviour
{
    public int showingLayer = 8;
    public int hidingLayer = 31;
    public SuperIconElement[] elementPrefabs;
    public List<SuperIconElement> superIconElements = new List<SuperIconElement>();
    private SuperIconElement curIcon;
    public bool booHideState = false;

    private Vector3 originPos;
    private Vector3 outScreenPos;

    private void OnDestroy()
    {
        if (superIconElements != null)
        {
            superIconElements.Clear();
            superIconElements = null;
        }
        if (elementPrefabs != null)
        {
            elementPrefabs = null;
        }
        curIcon = null;
    }

    public bool IsHidden()
    {
        return booHideState;
    }

    public void Hide(bool hideState)
    {
        booHideState = hideState;
        if (booHideState)
        {
            if (superIconElements.Count != 0)
            {
                foreach (SuperIconElement element in superIconElements)
                {
                    element.packedSprite.gameObject.layer = hidingLayer;
                }
            }
        }
        else
        {
            if (curIcon != null)
            {
                curIcon.packedSprite.gameObject.layer = showingLayer;
            }
        }
    }

    /// <summary>
    /// A spriteID with neither a listed element nor a prefab leaves every variant on hidingLayer
    /// and curIcon unchanged. If two listed elements share an ID, the last one becomes curIcon.
    /// </summary>
    public void PlayAnim(int spriteID, int animIndex, int frame)
    {
        bool booHasFound = false;
        for (int i = 0; i < superIconElements.Count; i++)
        {
            if (superIconElements[i].spriteID == spriteID)
            {
                curIcon = superIconElements[i];
                booHideState = false;
                curIcon.packedSprite.gameObject.layer = showingLayer;
                curIcon.packedSprite.gameObject.SetActive(true);
                curIcon.SetIconContent(animIndex, frame);
                booHasFound = true;
            }
            else
            {
                superIconElements[i].packedSprite.gameObject.layer = hidingLayer;
            }
        }

        if (booHasFound == false)
        {
            for (int j = 0; j < elementPrefabs.Length; j++)
            {
                if (elementPrefabs[j].spriteID == spriteID)
                {
                    // Placed at this object's origin; the first loop has already hidden the other
                    // variants.
                    curIcon = Instantiate(elementPrefabs[j]) as SuperIconElement;
                    curIcon.transform.position = transform.position;
                    curIcon.transform.parent = transform;
                    curIcon.transform.localPosition = Vector3.zero;
                    curIcon.packedSprite.gameObject.layer = showingLayer;
                    curIcon.packedSprite.gameObject.SetActive(true);
                    curIcon.SetIconContent(animIndex, frame);
                    superIconElements.Add(curIcon);
                    break;
                }
            }
        }
    }

    public void StopAnim()
    {
        if (curIcon != null)
        {
            curIcon.packedSprite.StopAnim();
        }
    }

    public void set_CurLayer(int layer)
    {
        if (curIcon != null)
            curIcon.packedSprite.gameObject.layer = layer;
    }

    /// <summary>
    /// Tints every variant created so far, hidden ones included.
    /// </summary>
    public void SetColor(Color color)
    {
        for (int i = 0; i < superIconElements.Count; i++)
        {
            superIconElements[i].packedSprite.SetColor(color);
        }
    }
}
