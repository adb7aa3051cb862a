/*
 * Holds an inspector-assigned array of skill prefabs, with a constant name for its GameObject.
 */
using UnityEngine;

public class SkillList : MonoBehaviour {
	public const string GameObjectName = "SkillList";
	public GameObject[] ModelList;
}
