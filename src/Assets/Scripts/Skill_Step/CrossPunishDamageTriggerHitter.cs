/*
 * While StepCrossPunishDamage reports that it is collecting, colliders entering or staying in this
 * trigger are passed to its AddList, so one collider may be sent on every physics step.
 */
using UnityEngine;
using System.Collections;

//十字惩戒的伤害触发器: 开始收集时把碰到的碰撞体交给 StepCrossPunishDamage
public class CrossPunishDamageTriggerHitter : MonoBehaviour {
	
	[HideInInspector]
	public StepCrossPunishDamage stepCrossPunishDamage;
	
	void OnTriggerEnter (Collider other)
	{
		this.Add(other);
	}
	
	void OnTriggerStay (Collider other)
	{
		this.Add(other);
	}
	
	void Add (Collider other)
	{
		if(this.stepCrossPunishDamage!=null&&this.stepCrossPunishDamage.IsStartingAdd())
		{
			this.stepCrossPunishDamage.AddList(other);
		}
	}
}
