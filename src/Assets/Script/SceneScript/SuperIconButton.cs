/*
 * Button that draws a SuperIconSprite, an overlay manager and an optional empty-slot sprite;
 * ChangeIcon and Hide pass calls to the sprites and skip any that are not assigned.
 */
using UnityEngine;

public class SuperIconButton : BaseButton
{
    public SuperIconSprite superIconSprite;
    public IconPropertyManager properties;
    public PackedSprite emptyIconSprite;

    public SuperIconSprite SuperIcon
    {
        get
        {
            return superIconSprite;
        }
    }

    public void ChangeIcon(int spriteID, int animIndex, int id)
    {
        if (superIconSprite != null)
        {
            superIconSprite.PlayAnim(spriteID, animIndex, id);
        }
    }

    public override void Hide(bool hideState)
    {
        base.Hide(hideState);
        if (superIconSprite != null)
        {
            superIconSprite.Hide(hideState);
        }

        if (emptyIconSprite != null)
        {
            emptyIconSprite.Hide(hideState);
        }
    }
}
