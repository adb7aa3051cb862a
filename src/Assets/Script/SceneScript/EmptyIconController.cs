/*
 * Shows frame frameID of animation 0 on emptySprite once, then disables itself.
 */
using UnityEngine;

public class EmptyIconController : MonoBehaviour
{
    public PackedSprite emptySprite;
    public int frameID;

    private void Start()
    {
        emptySprite.PlayAnim(0, frameID);
        enabled = false;
    }
}
