/*
 * Keeps the overlay sprites of one icon, such as its selection marker, and creates each one from a
 * prefab the first time it is needed. A request searches the properties list by IconProperty
 * before it looks at properyPrefabs, so the first match in the list wins. An overlay is shown or
 * hidden by moving it between showingLayer and hidingLayer, and this manager copies both values
 * onto every overlay it holds or creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconPropertyManager : MonoBehaviour
{
    public int showingLayer = 8;
    public int hidingLayer = 31;
    public PropertySprite[] properyPrefabs;
    public List<PropertySprite> properties = new List<PropertySprite>();

    private void OnDestroy()
    {
        if (properties != null)
        {
            properties.Clear();
            properties = null;
        }
        properyPrefabs = null;
    }

    /// <summary>
    /// Copies the layers onto overlays already listed before Awake; CreateProperty sets them for
    /// overlays added later.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < properties.Count; i++)
        {
            properties[i].showingLayer = showingLayer;
            properties[i].hidingLayer = hidingLayer;
        }
    }

    /// <summary>
    /// Returns the existing overlay, otherwise a new one built from the first matching prefab,
    /// otherwise null.
    /// </summary>
    public PropertySprite Get_Property(PropertySprite.IconProperty property)
    {
        for (int i = 0; i < properties.Count; i++)
        {
            if (properties[i].property == property)
            {
                return properties[i];
            }
        }

        for (int j = 0; j < properyPrefabs.Length; j++)
        {
            if (properyPrefabs[j].property == property)
            {
                return CreateProperty(properyPrefabs[j]);
            }
        }
        return null;
    }

    public void HideAll(bool hideState)
    {
        for (int i = 0; i < properties.Count; i++)
        {
            properties[i].Hide(hideState);
        }
    }

    public void Hide(PropertySprite.IconProperty property, bool hideState)
    {
        bool booFound = false;
        for (int i = 0; i < properties.Count; i++)
        {
            if (properties[i].property == property)
            {
                properties[i].Hide(hideState);
                booFound = true;
                break;
            }
        }
        // A missing overlay is created only when it has to be shown, and then each matching prefab
        // is instantiated; hiding an overlay that does not exist does nothing.
        if (booFound == false)
        {
            if (hideState == false)
            {
                for (int j = 0; j < properyPrefabs.Length; j++)
                {
                    if (properyPrefabs[j].property == property)
                    {
                        CreateProperty(properyPrefabs[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// An overlay that was never created counts as hidden.
    /// </summary>
    public bool IsHidden(PropertySprite.IconProperty property)
    {
        for (int i = 0; i < properties.Count; i++)
        {
            if (properties[i].property == property)
            {
                return properties[i].IsHidden();
            }
        }
        return true;
    }

    public void Change(PropertySprite.IconProperty property, int frameID)
    {
        bool booFound = false;
        for (int i = 0; i < properties.Count; i++)
        {
            if (properties[i].property == property)
            {
                properties[i].Change(frameID);
                booFound = true;
                break;
            }
        }

        if (booFound == false)
        {
            for (int j = 0; j < properyPrefabs.Length; j++)
            {
                if (properyPrefabs[j].property == property)
                {
                    PropertySprite tempProperty = CreateProperty(properyPrefabs[j]);
                    tempProperty.Change(frameID);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Parents the copy under this object and then restores the prefab's local position and scale,
    /// so the overlay keeps its offset from the icon. It starts on showingLayer, so a newly created
    /// overlay is visible.
    /// </summary>
    private PropertySprite CreateProperty(PropertySprite propertyPrefab)
    {
        PropertySprite tempPropertySprite = Instantiate(propertyPrefab) as PropertySprite;

        Transform tempTran = tempPropertySprite.transform;
        tempTran.position = transform.position;

        tempTran.parent = transform;
        tempTran.localPosition = propertyPrefab.transform.localPosition;
        tempTran.localScale = propertyPrefab.transform.localScale;

        tempPropertySprite.showingLayer = showingLayer;
        tempPropertySprite.hidingLayer = hidingLayer;
        tempPropertySprite.gameObject.layer = showingLayer;

        properties.Add(tempPropertySprite);
        return tempPropertySprite;
    }
}
