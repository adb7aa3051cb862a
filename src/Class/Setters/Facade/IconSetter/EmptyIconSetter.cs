/*
 * Holds an emptyFrameID that IconSetterFace copies to the EmptyIconController under the same
 * transform.
 */
using UnityEngine;

public class EmptyIconSetter : MonoBehaviour {

    public int emptyFrameID;
}
