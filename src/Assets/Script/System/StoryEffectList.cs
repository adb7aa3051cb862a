/*
 * Holds a public GameObject array, 33 slots by default, filled in the inspector.
 */
using UnityEngine;

public class StoryEffectList : MonoBehaviour
{
    public GameObject[] ModelList = new GameObject[33];
    
}
