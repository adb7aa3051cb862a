/*
 * Marks a collider so a hit can be traced back to its character.
 */
using UnityEngine;

public class FingerColliderPoint : MonoBehaviour {
	public CharaControl tar;
}
