/*
 * Turns a target to face the main camera about the vertical axis only. The target can come from
 * another step's cached object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step look at camera.
/// </summary>
public class StepLookAtCamera : Step
{
	public Step stepTo_rotateObject;
	public Transform rotateObject;

	public override void SolveCacheObject()
	{
		if (stepTo_rotateObject && stepTo_rotateObject.cacheObject)
		{
			rotateObject = stepTo_rotateObject.cacheObject.transform;
		}
	}

	public override IEnumerator DoOther()
	{				
		yield return new WaitForSeconds(0f);
		SolveCacheObject();
		if (rotateObject)
		{
			Debug.Log(rotateObject.rotation.eulerAngles);
			Vector3 relativePos = (Camera.main.transform.position - rotateObject.position).normalized;
			// Dropping y keeps the rotation level. With the camera straight above or below, the
			// vector becomes zero.
			relativePos.y = 0;
			rotateObject.rotation = Quaternion.LookRotation(relativePos);
			
			Debug.Log(rotateObject.rotation.eulerAngles);
		}
		else
		{
			Debug.Log("rotateObject is null", gameObject);
		}
	}				

}
