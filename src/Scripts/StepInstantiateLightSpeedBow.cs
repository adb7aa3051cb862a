/*
 * Fires numbersOfArrow copies of the prefab in a fan centred on the step's facing, one every
 * delayTime seconds. Each copy's TriggerHitter reports hits to stepApplyDamage's object, and its
 * MoveObject is switched to local-space motion without look rotation. The prefab is re-resolved
 * from the linked step after the first frame wait.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step instantiate light speed bow.
/// </summary>
public class StepInstantiateLightSpeedBow : Step
{
	public Step stepTo_instantiateObject;
	public StepApplyDamage stepApplyDamage;
	public Transform instantiateObject;
	public int numbersOfArrow = 5;
	public float totalAngle = 120.0f;
	public float delayTime = 0.2f;
	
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
		SolveCacheObject();
		
		if (instantiateObject && stepApplyDamage)
		{
			for (int i = 0; i < numbersOfArrow; ++i)
			{
				// Each arrow is aimed at the centre of its equal slice: with 5 arrows over 120°,
				// the slices are 24° wide and the yaws are -48, -24, 0, 24 and 48 relative to the
				// step.
				Quaternion rotation = transform.rotation * Quaternion.Euler(0, totalAngle / numbersOfArrow * (i + 0.5f) - totalAngle * 0.5f, 0);
				Transform ins = Instantiate(instantiateObject, transform.position, rotation) as Transform;
				if (ins.GetComponent<TriggerHitter>()) 
				{
					ins.GetComponent<TriggerHitter>().hitCatcher = stepApplyDamage.gameObject;
				}
				else 
				{
					Debug.Log("The instantiateObject of 'StepInstantiate' doesn't have TriggerHitter!!", ins);
				}
				if (ins.GetComponent<MoveObject>())
				{
					ins.GetComponent<MoveObject>().lookRotation = false;
					ins.GetComponent<MoveObject>().localSpace = true;
				}
				else 
				{
					Debug.Log("The instantiateObject of 'StepInstantiate' doesn't have MoveObject!!", ins);
				}
				yield return new WaitForSeconds(delayTime);
			}
		}
		else
		{
			Debug.Log("The variable instantiateObject of 'StepInstantiate' has not been assigned.", gameObject);
		}
	}
}
