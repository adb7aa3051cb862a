/*
 * One sprite variant inside a SuperIconSprite, chosen by spriteID, that shows a given animation
 * and frame and logs both when debug is set.
 */
using UnityEngine;

[RequireComponent(typeof(PackedSprite))]
public class SuperIconElement : MonoBehaviour
{
    public bool debug = false;
    public PackedSprite packedSprite;
    public int spriteID;
    
    public void SetIconContent(int animIndex, int frame)
    {
        packedSprite.PlayAnim(animIndex, frame);
        if (debug)
        {
            Debug.Log("animIndex " + animIndex);
            Debug.Log("frame " + frame);
        }
    }
}
