/*
 * Passes one hide flag to every PackedSprite in packedSprites, in array order.
 */
using UnityEngine;

public class PackedSpriteCollector : MonoBehaviour
{
    public PackedSprite[] packedSprites;

    public void Hide(bool hideState)
    {
        for (int i = 0; i < packedSprites.Length; i++)
            packedSprites[i].Hide(hideState);
    }
}
