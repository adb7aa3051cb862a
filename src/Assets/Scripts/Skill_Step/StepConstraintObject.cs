/*
 * Attaches a ConstraintObject to moveObject when value is true and destroys it when value is
 * false. On attach, the constraint's target is set to targetObject. Either transform can come from
 * the cacheObject of a linked step.
 */
using UnityEngine;
using System.Collections;

public class StepConstraintObject : Step {
	
	public Step stepTo_targetObject;
	public Step stepTo_moveObject;
	public Transform targetObject;
	public Transform moveObject;
	
	public bool deparentToWorld=false;
	
	public bool value=true;
	
	/// <summary>
	/// Unlike StepApplyDamage, only a non-null cacheObject replaces the assigned transform.
	/// </summary>
	public override void SolveCacheObject ()
	{
		if(stepTo_targetObject&&stepTo_targetObject.cacheObject)
		{
			targetObject=stepTo_targetObject.cacheObject.transform;
		}
		
		if(stepTo_moveObject&&stepTo_moveObject.cacheObject)
		{
			moveObject=stepTo_moveObject.cacheObject.transform;
		}
	}
	
	public override IEnumerator DoOther ()
	{
		yield return new WaitForSeconds(0);
		
		this.Move();
	}
	
	public void Move()
	{
		if(value)
		{
			// Attaching needs both transforms. If either is missing, the step logs and does
			// nothing.
			if(!moveObject||!targetObject)
			{
				Debug.Log("NO moveObject/targetObject TO Constraint",this.gameObject);
				return;
			}
			// Setting the parent to null keeps the object's world position.
			if(deparentToWorld==true)
			{
				moveObject.parent=null;
			}
			
			// An existing component is reused, so repeated runs only retarget it.
			if(!moveObject.GetComponent<ConstraintObject>())
			{
				moveObject.gameObject.AddComponent<ConstraintObject>();
			}
			
			ConstraintObject tCO=moveObject.GetComponent<ConstraintObject>();
			
			tCO.target=targetObject;
			
		}
		else
		{
			// Removal needs only moveObject.
			if(moveObject)
			{
				
				if(moveObject.GetComponent<ConstraintObject>())
				{
					Destroy(moveObject.GetComponent<ConstraintObject>());
				}
				
			}
			
		}
	}
	
}
