using UnityEngine;
using System.Collections;

/// <summary>
/// Move object: 每帧沿 vector3 以 speed 移动; 有 target 时追着目标 (目标跑到身后就丢失, 直线前进).
/// </summary>
public class MoveObject : MonoBehaviour
{
	public Vector3 vector3 = Vector3.forward;	//移动方向
	public float speed = 1;					//每秒移动距离
	public Transform target;					//追踪目标
	public bool loseTargetByAngle = true;		//为真时方向跟着目标, 目标与方向超过 90 度就丢失目标; 为假时方向不变
	public bool lookRotation = true;			//朝向移动方向
	public bool localSpace = false;			//vector3 是自身坐标的方向

	void Update()
	{
		if (target && loseTargetByAngle)
		{
			Vector3 toTarget = target.position - transform.position;
			if (Vector3.Angle(Direction(), toTarget) > 90.0f)
			{
				target = null;
			}
			else
			{
				vector3 = localSpace ? transform.InverseTransformDirection(toTarget.normalized) : toTarget.normalized;
			}
		}

		Vector3 direction = Direction();
		transform.position += direction * speed * Time.deltaTime;
		if (lookRotation && direction != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(direction);
		}
	}

	// 世界坐标的移动方向
	Vector3 Direction()
	{
		return localSpace ? transform.TransformDirection(vector3) : vector3;
	}
}
