/*
 * Instantiates one copy of instantiateObject at the step's position and parents it to parent. It
 * then adjusts the copy's position and rotation, sends an optional message, and stores it as
 * cacheObject for later steps. DoOther first re-resolves both parent and prefab from the linked
 * steps' cached objects, so results from earlier steps override the inspector values. A copy with
 * a TriggerHitter fires the first StepThrower that catches from this step.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step instantiate in parent.
/// </summary>
public class StepInstantiateInParent : Step
{
	public bool localPositionZero = true;
	public bool localRotationZero = true;
	public Vector3 rotationRandom;
	public Step stepTo_parent;
	public Step stepTo_instantiateObject;
	public Transform instantiateObject;
	public Transform parent;
	public string sendMessage;
	public GameObject sendGameObject;
	public bool dontInstantiateWhenParentIsNull = false;
	    	
	public override void SolveCacheObject()
	{
		if (stepTo_parent && stepTo_parent.cacheObject)
		{
			parent = stepTo_parent.cacheObject.transform;
		}
		if (stepTo_instantiateObject && stepTo_instantiateObject.cacheObject)
		{
			instantiateObject = stepTo_instantiateObject.cacheObject.transform;
		}
	}
	
	public override IEnumerator DoOther() 
	{		
		SolveCacheObject();
		yield return new WaitForSeconds(0f);
		
		// With the flag off, a null parent still spawns the copy, which is left unparented at
		// world level.
		bool noParent = (dontInstantiateWhenParentIsNull && parent == null);
		
		if (instantiateObject && !noParent)
		{
			Transform ins = Instantiate(instantiateObject, transform.position, Quaternion.identity) as Transform;
			ins.parent = parent;
			if (localPositionZero)
			{
				ins.localPosition = Vector3.zero;
				if (!parent)
				{
					Debug.Log ("parent of 'StepInstantiateInParent' has not been assigned. pos will be world (0,0,0)", gameObject);
				}
			}
			// Copies the parent's world rotation. A nonzero rotationRandom then replaces it
			// entirely: for example, (0, 360, 0) gives a random yaw from 0 to 360 with x and z at
			// 0.
			if (localRotationZero && parent)
			{
				ins.rotation = parent.transform.rotation;
			}
			if (rotationRandom != Vector3.zero) 
			{
				ins.rotation = Quaternion.Euler(Random.value * rotationRandom.x, Random.value * rotationRandom.y, Random.value * rotationRandom.z);
			}							
			// The message is sent only when a name is set.
			if (sendMessage != string.Empty)
			{
				ins.SendMessage(sendMessage, sendGameObject, SendMessageOptions.DontRequireReceiver);							
			}					
			cacheObject = ins.gameObject;
			
			if (ins.GetComponent<TriggerHitter>() != null)
			{
				for (int i = 0; i < stepManager.stepInfos.Length; i++)
				{
					if (stepManager.stepInfos[i].step.GetType() == typeof(StepThrower))
					{
						StepThrower stepThrower = stepManager.stepInfos[i].step as StepThrower;
						if (stepThrower.stepTo_catchedObject == this)
						{
							stepThrower.SolveCacheObject();
							stepThrower.Throw();
							break;
						}
					}
				}
			}
		}
	}
}
