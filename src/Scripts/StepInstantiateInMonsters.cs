/*
 * Spawns a copy of instantiateObject under every live object in skillManager.monsters, optionally
 * snapped to its origin, messages each copy, and records the copies in cacheObjects. When a copy
 * has a TriggerHitter, the first StepThrower in the step manager whose stepTo_catchedObject is
 * this step is resolved and fired. DoOther does not call SolveCacheObject, so instantiateObject is
 * used as it stands when the coroutine runs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step instantiate in monsters.
/// </summary>
public class StepInstantiateInMonsters : Step
{
	public SkillManager skillManager;
	public bool localPositionZero = true;
	public Step stepTo_instantiateObject;
	public Transform instantiateObject;
	public string sendMessage;
	public Transform sendTransform;
	
	GameObject[] _cacheObjects;
	public GameObject[] cacheObjects
	{
		get
		{
			return _cacheObjects;
		}
		set
		{
			_cacheObjects = value;	
		}
	}
	public override void SolveCacheObject()
	{		
		if (stepTo_instantiateObject && stepTo_instantiateObject.cacheObject)
		{
			instantiateObject = stepTo_instantiateObject.cacheObject.transform;
		}
	}
	
	public override IEnumerator DoOther() 
	{				
		yield return new WaitForSeconds(0f);
		if (instantiateObject && skillManager)
		{
			// Sized to the monster array and indexed by count, which also advances for null slots,
			// so entry k belongs to monster k and stays null where that monster was missing.
			cacheObjects = new GameObject[skillManager.monsters.Length];
			int count = 0;
			foreach (GameObject go in skillManager.monsters)
			{
				if (go)
				{
					Transform ins = Instantiate(instantiateObject, transform.position, Quaternion.identity) as Transform;
					ins.parent = go.transform;
					
					if (localPositionZero)
					{
						ins.localPosition = Vector3.zero;
					}
					
					ins.SendMessage(sendMessage, sendTransform, SendMessageOptions.DontRequireReceiver);
					
					cacheObjects[count] = ins.gameObject; 
					if (ins.GetComponent<TriggerHitter>() != null)
					{
						for (int i = 0; i < stepManager.stepInfos.Length; i++)
						{
							// This is an exact type match, so subclasses of StepThrower are not
							// considered.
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
				count++;
			}
		}
		else
		{
			Debug.Log("The variable instantiateObject or skillManager of 'StepInstantiate' has not been assigned.", gameObject);
		}
	}
}
