/*
 * Sets the assigned Renderer's enabled flag to value one yield after the step runs, or logs
 * against this object if none is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step enabled renderer.
/// </summary>
public class StepEnabledRenderer : Step
{
	public Renderer theRenderer;
	public bool value = true;	
	
	public override void SolveCacheObject()
	{
	}	
		
	public override IEnumerator DoOther() 
	{		
		yield return new WaitForSeconds(0);		
		// Unity's bool test also treats a destroyed renderer as unassigned.
		if (theRenderer)
		{
			theRenderer.enabled = value;
		}
		else
		{
			Debug.Log("UnassignedReferenceException: The variable theRenderer of '" + gameObject.name + "' has not been assigned.", gameObject);							
		}
	}
}
