/*
 * A data-only component with four editable positions and a move chance that defaults to 0.3.
 */
using UnityEngine;

public class NPCMovePosition : MonoBehaviour
{
    public Vector3[] MovePosition = new Vector3[4];
    public float MoveChance = 0.3f;
}
