/*
 * One overlay sprite on an icon, identified by its IconProperty and shown or hidden by moving its
 * object between showingLayer and hidingLayer. An optional Animation on the same object plays at
 * start and again each time the overlay is shown.
 */
using UnityEngine;

[RequireComponent(typeof(PackedSprite))]
public class PropertySprite : MonoBehaviour
{
    public enum IconProperty
    {
        /// <summary>
        /// Selected
        /// </summary>
        selected = 0,
        /// <summary>
        /// Black Blend
        /// </summary>
        blackBlend = 1,
        /// <summary>
        /// This ID wasted
        /// </summary>
        unused = 2,
        /// <summary>
        /// Plus Icon
        /// </summary>
        plus = 3,
        /// <summary>
        /// Equipment Compare RedUp or GreenDown
        /// </summary>
        compareResult = 4,

        /// <summary>Checked</summary>
        checkedState = 5,
        /// <summary>Locked</summary>
        lockedState = 6,
        /// <summary>Boss Map</summary>
        bossMap = 7,
        /// <summary>Treasure Map</summary>
        treasureMap = 8,
    }

    public IconProperty property;

    private bool booHidding = false;
    private PackedSprite propertySprite;
    private Animation myAnimation;

    /// <summary>
    /// Hidden in the Inspector because IconPropertyManager writes both layers onto its overlays.
    /// </summary>
    [HideInInspector]
    public int showingLayer = 8;
    [HideInInspector]
    public int hidingLayer = 31;

    private void Awake()
    {
        propertySprite = GetComponent<PackedSprite>();
        myAnimation = GetComponent<Animation>();
    }

    /// <summary>
    /// Disables the component after starting the animation, since no per-frame work is needed.
    /// </summary>
    private void Start()
    {
        if (myAnimation != null)
        {
            myAnimation.Play();
        }
        enabled = false;
    }

    /// <summary>
    /// Changing the frame also shows the overlay, but unlike Hide(false) it does not replay the
    /// Animation.
    /// </summary>
    public void Change(int newValue)
    {
        booHidding = false;
        propertySprite.gameObject.layer = showingLayer;
        propertySprite.PlayAnim(0, newValue);
    }

    public void Hide(bool hideState)
    {
        booHidding = hideState;

        if (booHidding)
        {
            propertySprite.gameObject.layer = hidingLayer;
        }
        else
        {
            propertySprite.gameObject.layer = showingLayer;

            if (myAnimation != null)
            {
                myAnimation.Play();
            }
        }
    }

    public bool IsHidden()
    {
        return booHidding;
    }
}
