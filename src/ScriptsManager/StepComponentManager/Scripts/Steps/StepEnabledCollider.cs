/*
 * Sets the assigned Collider's enabled flag to value one yield after the step runs, or logs
 * against this object if none is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step enabled collider.
/// </summary>
public class StepEnabledCollider : Step
{
	public Collider theCollider;
	public bool value = true;
	
	public override void SolveCacheObject()
	{
	}
		
	public override IEnumerator DoOther() 
	{		
	yield return new WaitForSeconds(0);		
		// Unity's bool test also treats a destroyed collider as unassigned.
		if (theCollider)
		{
			theCollider.enabled = value;
		}
		else
		{
			Debug.Log("UnassignedReferenceException: The variable theCollider of '" + gameObject.name + "' has not been assigned.", gameObject);							
		}
	}
}
