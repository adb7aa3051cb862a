/*
 * Applies a three-hit blade attack from this step's transform. DoOther waits, then twice collects
 * monsters in a straight strip ahead and once those in a forward fan, and passes each group to
 * ApplyDamage. Both collectors scan every CharaControl in the scene and keep only those on the
 * "MonsterCollider" layer. They test each one against the step's position and facing at the moment
 * of that hit, so moving the object between hits changes who is struck. ApplyDamage forwards each
 * target by message to the dealer and instantateInFxDealer objects, and OnDrawGizmosSelected draws
 * the same zones in the editor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Step destructive blade damage.
/// </summary>
public class StepDestructiveBladeDamage : Step
{
	/// <summary>
	/// Receives "OnColliderHitTarget" with each struck CharaControl; ApplyDamage uses it without a
	/// null check, so it has to be assigned.
	/// </summary>
	public GameObject dealer;
	public GameObject instantateInFxDealer;

	//伤害判定
	private static float damageLength = 10f;
	/// <summary>
	/// These statics are shared by all instances. With damageLength 10, the strip is probed by ten
	/// spheres of this radius, the first damageForwardOffset units ahead; damageAngle is the full
	/// fan width in degrees.
	/// </summary>
	private static float damageWidth = 1.5f;
	private static float damageForwardOffset = 2.0f;
	private static float damageAngle = 120.0f;

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.blue;
		
		// The two rays sit at plus and minus half the angle (±60° for 120) and mark the fan edges;
		// the wire spheres mark the strip's probe points.
		float halfDamageAngle = damageAngle * 0.5f;
		Vector3 foward = new Vector3(Mathf.Sin(Mathf.Deg2Rad * halfDamageAngle), 0, Mathf.Cos(Mathf.Deg2Rad * halfDamageAngle));
		Vector3 backward = new Vector3(Mathf.Sin(Mathf.Deg2Rad * (-halfDamageAngle)), 0, Mathf.Cos(Mathf.Deg2Rad * (-halfDamageAngle)));
		Gizmos.DrawRay(transform.position, transform.TransformDirection(foward) * damageLength);
		Gizmos.DrawRay(transform.position, transform.TransformDirection(backward) * damageLength);
		
		Gizmos.color = Color.blue;
		for (int i = 0; i < (int)damageLength; ++i)
		{
			Gizmos.DrawWireSphere(transform.position + transform.TransformDirection(Vector3.forward * (i + damageForwardOffset)), damageWidth);
		}
	}
	
	public override IEnumerator DoOther() 
	{
		// 技能出左崩斩的伤害
		yield return new WaitForSeconds(0.1f);
		// Hits land 0.1s, 0.3s and 0.6s after start; nothing removes a struck monster, so one
		// standing in both zones can be hit all three times.
		ApplyDamage(GetStraightLineMonster( damageLength,  damageWidth));
		yield return new WaitForSeconds(0.2f);
		ApplyDamage(GetStraightLineMonster( damageLength,  damageWidth));
		yield return new WaitForSeconds(0.3f);
		// The fan radius is passed as a fixed 10 here, independent of damageLength.
		ApplyDamage(GetFanShapedMonster(10f, damageAngle));
	}

	/// <summary>
	/// Keeps monsters in front of the step that lie within damageWidth of any probe point. Probes
	/// sit at damageForwardOffset + j units ahead for j = 0 to (int)damageDistance - 1; with 10 and
	/// 2 they run from 2 to 11, so the strip covers about 0.5 to 12.5 units forward. The
	/// damageWidth parameter hides the static field of the same name.
	/// </summary>
	private CharaControl[] GetStraightLineMonster(float damageDistance, float damageWidth)
	{
		CharaControl[] arrays = FindObjectsOfType(typeof(CharaControl)) as CharaControl[];
		ArrayList _damageList = new ArrayList();
		for (int i = 0; i < arrays.Length; ++i)
		{
			if (arrays[i].gameObject.layer != LayerMask.NameToLayer("MonsterCollider"))
			{
				continue;
			}
			
			Vector3 monsterPos = arrays[i].transform.position;
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 toOther = monsterPos - transform.position;
			if (Vector3.Dot(forward, toOther) > 0)//如果大于0，怪物物体在applyObject的前面，可以受伤，否则不会受伤  
			{
				bool bFind = false;
				for (int j = 0; j < (int)damageDistance; ++j)
				{
					if (Vector3.Distance(transform.position + transform.TransformDirection(Vector3.forward * (j + damageForwardOffset)), monsterPos) < damageWidth)
					{
						bFind = true;
						break;
					}
				}

				if (bFind)
					_damageList.Add(arrays[i]);
			}
		}

		return _damageList.ToArray(typeof(CharaControl)) as CharaControl[];
	}

 
	private CharaControl[] GetFanShapedMonster(float damageDistance, float damageAngle)
	{
		CharaControl[] arrays = FindObjectsOfType(typeof(CharaControl)) as CharaControl[];
		ArrayList _damageList = new ArrayList();
		for (int i = 0; i < arrays.Length; ++i)
		{
			if (arrays[i].gameObject.layer != LayerMask.NameToLayer("MonsterCollider"))
			{
				continue;
			}

			Vector3 monsterPos = arrays[i].transform.position;
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 toOther = monsterPos - transform.position;
			// Compared against half the fan: with 120 the limit is 60°, so a monster 50° off
			// forward and 8 units away is hit, and one 70° off is not.
			float temp = Vector3.Angle(toOther, transform.forward);
			if (Vector3.Dot(forward, toOther) > 0 && temp < damageAngle*0.5f && Vector3.Distance(transform.position, monsterPos) < damageDistance)//如果大于0，怪物物体在applyObject的前面，可以受伤，否则不会受伤  
			{
				_damageList.Add(arrays[i]);
			}
		}
		return _damageList.ToArray(typeof(CharaControl)) as CharaControl[];
	}
 
	private void ApplyDamage(CharaControl[] damageList)
	{
		for (int i = 0; i < damageList.Length; ++i)
		{
			// DontRequireReceiver skips silently when the object has no method of that name;
			// "InstantiateIn" matches the public method on StepInstantiate.
			dealer.SendMessage("OnColliderHitTarget", damageList[i], SendMessageOptions.DontRequireReceiver);
			instantateInFxDealer.SendMessage("InstantiateIn", damageList[i].gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
