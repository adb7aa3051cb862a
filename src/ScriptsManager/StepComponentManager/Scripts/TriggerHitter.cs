/*
 * Hands every object entering this trigger to hitCatcher as both ApplyDamageTo and Catch. A
 * receiver lacking either method is skipped without error, and nothing is sent while hitCatcher is
 * unset.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger hitter: 触发器碰到的物体交给 hitCatcher (StepApplyDamage.ApplyDamageTo / StepCatcher.Catch).
/// </summary>
public class TriggerHitter : MonoBehaviour
{
	public GameObject hitCatcher;

	void OnTriggerEnter(Collider other)
	{
		if (!hitCatcher)
		{
			return;
		}
		hitCatcher.SendMessage("ApplyDamageTo", other.gameObject, SendMessageOptions.DontRequireReceiver);
		hitCatcher.SendMessage("Catch", other.gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
