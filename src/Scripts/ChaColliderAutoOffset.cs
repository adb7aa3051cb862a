/*
 * On each physics step where two characters' triggers overlap, each side moves itself horizontally
 * away from the other at offsetSpeed units per second, so the pair separates from both ends. The
 * static switches are shared by all characters and stop the push while attacking or moving.
 */
using UnityEngine;

/// <summary>
/// 角色身體的碰撞：與其他角色重疊時自動把角色推開(攻擊中、移動中是否推開可切換)
/// </summary>
public class ChaColliderAutoOffset : MonoBehaviour
{
	public static bool CanOffsetWhenAtk = true;
	public static bool CanOffsetWhenMove = true;

	/// <summary>推開的速度</summary>
	public float offsetSpeed = 2f;

	[HideInInspector]
	public CharaControl control;

	void OnTriggerStay(Collider other)
	{
		ChaColliderAutoOffset otherOffset = other.GetComponent<ChaColliderAutoOffset>();
		if (control == null || otherOffset == null || otherOffset.control == null || control.isDead)
			return;

		int action = control.GetActionNow();
		if ((action == CharaControl.actionAttack && !CanOffsetWhenAtk) || (action == CharaControl.actionMove && !CanOffsetWhenMove))
			return;

		Vector3 away = control.trans.position - otherOffset.control.trans.position;
		away.y = 0;
		// Two characters at the same spot are pushed along +x.
		if (away.sqrMagnitude < 0.0001f)
			away = Vector3.right;
		control.trans.position += away.normalized * offsetSpeed * Time.deltaTime;
	}
}
