/*
 * Starts or stops moving one Transform toward another by configuring a MoveObject component on the
 * mover. It adds that component when missing, or destroys it when value is false. SolveCacheObject
 * can swap both transforms for objects cached by other steps, and DoOther only calls Move, so
 * resolution must happen beforehand.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step move object.
/// </summary>
public class StepMoveObject : Step
{
	public Step stepTo_targetObject;
	public Step stepTo_moveObject;
	public Transform targetObject;
	public Transform moveObject;
	public float time;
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
			if (!moveObject.GetComponent<MoveObject>()) 
			{
				moveObject.gameObject.AddComponent<MoveObject>();//动态添加一个MoveObject脚本
			}
			MoveObject moveObj = moveObject.GetComponent<MoveObject>(); //获取脚本中的值
			moveObj.vector3 = (targetObject.position - moveObject.position).normalized; //得到移动方向
			
			float speed = 0f;//设置移动速度
			// Time applies only when speed is set to zero. For example, time 2 and a distance of
			// 10 give speed 5; otherwise the speed field is used as is.
			if ( time != 0 && this.speed == 0 )//如果设置了时间，执行后面操作，获取移动速度
			{
				moveObj.loseTargetByAngle = false; //为假后，moveObj向量方向不变（根据设置时间的话， 在设置前获取移动方向后就不会再变 ）
				speed = 1 / time * Vector3.Distance(moveObject.position, targetObject.position);
			}
			else //如果没有设置时间，移动速度为speed
			{
				speed = this.speed;
			}
			moveObj.speed = speed; //把移动速度赋值给moveObject脚本
			moveObj.target = targetObject;
			
		}
		else
		{
			if (moveObject && moveObject.GetComponent<MoveObject>()) 
			{
				Object.Destroy(moveObject.GetComponent<MoveObject>());
			}
		}
	}
}
