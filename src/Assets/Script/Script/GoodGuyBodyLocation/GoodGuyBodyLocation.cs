/*
 * Holds inspector-assigned references to the bip01, head and hand transforms and a skinned mesh
 * renderer.
 */
using UnityEngine;

public class GoodGuyBodyLocation : MonoBehaviour
{
    public Transform bip01;
    public Transform head;
    public Transform rightHand;
    public Transform leftHand;
    public SkinnedMeshRenderer SkinnedMeshPos;
}
