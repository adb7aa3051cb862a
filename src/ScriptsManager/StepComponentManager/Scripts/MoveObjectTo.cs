using UnityEngine;
using System.Collections;

/// <summary>
/// Move object to: 从 from 移到 to, 每秒走完 speed (= 1 / 时间), 高度加上 yCurve; 到达后移除自己.
/// </summary>
public class MoveObjectTo : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float speed = 1;
	public AnimationCurve yCurve;	//按进度 (0~1) 的高度

	private float progress = 0;

	void Update()
	{
		progress = Mathf.Min(progress + speed * Time.deltaTime, 1.0f);

		Vector3 position = Vector3.Lerp(from, to, progress);
		if (yCurve != null)
		{
			position.y += yCurve.Evaluate(progress);
		}
		transform.position = position;

		if (progress >= 1.0f)
		{
			Destroy(this);
		}
	}
}
