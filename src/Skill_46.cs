/*
 * Runs an area attack that does not rely on collider contact: Go step 2 sets the lock and
 * invincibility, shakes the camera and queues s11_1, s11_2 and s11_3, the end of Hit damages every
 * enemy found and adds modifier 46 to each, and both ends are called 0.9 s after End.
 */
using UnityEngine;
using System.Collections;

//萨满强化

public class Skill46WhirlpoolRE : SkillReceiver {
	
	protected override void UpdateStateGo() {
		
	}
	
	protected override void UpdateStateShot() {
		
	}
	
	protected override void UpdateStateHit() {
		
	}
	
	protected override void UpdateStateEnd() {
		
	}
	
	public override void GoReceiverStart(string step){
		if(int.Parse(step) == 2){
			if(data.NeedBlock){
				SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
			}
			control.isInvincible = true;
			StateControl.ShakeCamera(0.02f, 2.1f);
			control.charaAnimation.CrossFade("s11_1");
			control.charaAnimation.CrossFadeQueued("s11_2");
			control.charaAnimation.CrossFadeQueued("s11_3");
		}
	}
	
	public override void GoReceiverEnd(string step){
		
	}
	
	public override void ShotReceiverStart(string step){

	}
	
	public override void ShotReceiverEnd(string step){
		
	}
	
	public override void HitReceiverStart(string step){
		
	}
	
	public override void HitReceiverEnd(string step){
		// Targets come from ChaData.GetEnemys keyed on the caster's AI enemyType, not from
		// collider contact.
		Transform[] ens = ChaData.GetEnemys(control.AI.enemyType);
		foreach(Transform e in ens){
			// DontRequireReceiver lets an object without a Hit method pass without an error.
			e.SendMessage("Hit", data.AtkPercent * control.GAME_Atk, SendMessageOptions.DontRequireReceiver);
			e.gameObject.AddComponent<ChaStatusModifier>().SetData(data, 46, true);
		}
	}
	
	public override void EndReceiverStart(string step){
		
	}
	
	public override void EndReceiverEnd(string step){
		StartCoroutine(Delay());
	}

	public IEnumerator Delay(){
		yield return new WaitForSeconds(0.9f);
		SkillEnd();
		control.SkillEnd();
	}

	public override void OnColliderHitTarget(CharaControl tar){
		
	}

	public override void SkillEndHandle(){
		
	}
}
