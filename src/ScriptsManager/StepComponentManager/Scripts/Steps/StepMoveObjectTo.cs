/*
 * Like StepMoveObject, but gives a MoveObjectTo component the start and end positions as they are
 * when Move runs, plus a height curve. Both transforms can come from other steps' cached objects.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step move object to.
/// </summary>
public class StepMoveObjectTo : Step
{
	public Step stepTo_targetObject;
	public Step stepTo_moveObject;
	public Transform targetObject;
	public Transform moveObject;
	public float time;
	public AnimationCurve yCurve;
	public bool value = true;
	public float speed = 1;
	
	public override void SolveCacheObject()
	{
		if ( stepTo_targetObject && stepTo_targetObject.cacheObject )
		{
			targetObject = stepTo_targetObject.cacheObject.transform;
		}
		if ( stepTo_moveObject && stepTo_moveObject.cacheObject )
		{
			moveObject = stepTo_moveObject.cacheObject.transform;
		}
	}
	
	public override IEnumerator DoOther() 
	{			
		yield return new WaitForSeconds(0f);
		Move();
	}
	
	public void Move()
	{
		if ( value )
		{
			if (!moveObject || !targetObject)
			{
				Debug.Log("NO moveObject/targetObject TO MOVE", gameObject);
				return;
			}
			if (!moveObject.GetComponent<MoveObjectTo>()) 
			{
				moveObject.gameObject.AddComponent<MoveObjectTo>();
			}
			MoveObjectTo moveObj = moveObject.GetComponent<MoveObjectTo>();
			moveObj.from = moveObject.position;
			moveObj.to = targetObject.position;
			
			float speed = 0f;
			if ( time != 0 && this.speed == 0 )
			{
				// Distance is ignored here: time 2 gives speed 0.5 whatever the gap, and time
				// counts only when speed is zero.
				speed = 1 / time;
			}
			else
			{
				speed = this.speed;
			}
			moveObj.speed = speed;
			moveObj.yCurve = yCurve;
		}
		else
		{
			// With value false the mover component is removed and nothing else is reset.
			if (moveObject && moveObject.GetComponent<MoveObjectTo>()) 
			{
				Object.Destroy(moveObject.GetComponent<MoveObjectTo>());
			}
		}
	}
}
