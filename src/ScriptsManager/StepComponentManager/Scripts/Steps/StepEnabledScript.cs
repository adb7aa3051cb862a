/*
 * Sets the assigned behaviour's enabled flag to value one yield after the step runs, or logs
 * against this object if none is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step enabled script.
/// </summary>
public class StepEnabledScript : Step
{
	public MonoBehaviour script;
	public bool value = true;
	
	public override void SolveCacheObject()
	{
	}	
		
	public override IEnumerator DoOther() 
	{		
		yield return new WaitForSeconds(0);		
		// A destroyed script also fails this test and is logged.
		if (script)
		{
			script.enabled = value;
		}
		else
		{
			Debug.Log("UnassignedReferenceException: The variable script of '" + gameObject.name + "' has not been assigned.", gameObject);							
		}
	}
}
