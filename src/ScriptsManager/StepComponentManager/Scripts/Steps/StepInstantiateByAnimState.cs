/*
 * Spawns copies of a prefab Transform, either under the character's Animation while a named clip
 * plays or at a given place with a random yaw. SolveCacheObject fills instantiateObject and anim
 * from another step's cached object or the skill receiver. Each spawn becomes this step's
 * cacheObject for later steps to read.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step instantiate by anim state.
/// </summary>
public class StepInstantiateByAnimState : Step
{
	public string animName = string.Empty;
	public Step stepTo_instantiateObject;
	public Animation anim;
	public Transform instantiateObject;
	
	public override void SolveCacheObject()
	{		
		if (stepTo_instantiateObject && stepTo_instantiateObject.cacheObject)
		{
			instantiateObject = stepTo_instantiateObject.cacheObject.transform;
		}

		// Fills anim only when none is set, taking the character animation from the SkillReceiver
		// on the skill manager's object.
		if (!anim && stepManager.skillManager.GetComponent<SkillReceiver>() != null)
		{
			anim = stepManager.skillManager.GetComponent<SkillReceiver>().control.charaAnimation;
		}
	}
	
	public override IEnumerator DoOther() 
	{	
		yield return new WaitForSeconds(0f);
		SolveCacheObject();
		
		// Nothing spawns unless animName is playing when the coroutine resumes.
		if (instantiateObject && anim && anim.IsPlaying(animName))
		{
			Transform ins = Instantiate(instantiateObject, transform.position, transform.rotation) as Transform;
			ins.parent = anim.transform;
			cacheObject = ins.gameObject;
		}
	}				
	
	public void InstantiateIn(GameObject place)
	{		
		if (place)
		{
			if (instantiateObject)
			{
				Transform ins = Instantiate(instantiateObject, place.transform.position, Quaternion.Euler(0, Random.value*360, 0)) as Transform;
				cacheObject = ins.gameObject;
				if (ins.GetComponent<TriggerHitter>() != null)
				{
					// Takes the first step whose type is exactly StepThrower and whose catch
					// source is this step, then resolves it and throws at once.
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
			else
			{
				Debug.Log("The variable instantiateObject of 'StepInstantiate' has not been assigned.", gameObject);
			}
		}
	}
}
