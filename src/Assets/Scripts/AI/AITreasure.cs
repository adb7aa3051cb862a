/*
 * Inert AI for a treasure: SetAI only sets the legion to -1, the value listed in PlayerEnemys, and
 * the other overrides do nothing or return null.
 */
using UnityEngine;

public class AITreasure : AIDefault
{
	[HideInInspector]
	public CharaControl control;
	void Awake ()
	{
		ConsiderTime = 0;
		control = GetComponent<CharaControl>();
	}
 
	public override void Go(bool act){
		
	}
	
	public override void SetAI(float dis, int AITar){
		control.charaLegion = -1;
	}
	
	public override void ChangeTargetByHit(CharaControl cha){
		
	}
	
	public override CharaControl GetTarget(float dis){
		CharaControl target = null;
		return target;
	}
}
