/*
 * Runs a self-destruct: Go step 1 crossfades a16 and sends AnimationIdle 1 s later, Shot step 1
 * sets the lock and invincibility, shakes the camera and crossfades a16 again, contacts deal
 * damage, and 1 s after End both ends are called and the caster dies.
 */
using UnityEngine;
using System.Collections;

//自爆决

public class Skill52SelfExplosionRE : SkillReceiver {
	
	protected override void UpdateStateGo() {
		
	}
	
	protected override void UpdateStateShot() {
		
	}
	
	protected override void UpdateStateHit() {
		
	}
	
	protected override void UpdateStateEnd() {
		
	}
	
	public override void GoReceiverStart(string step){
		if(int.Parse(step) == 1){
			control.charaAnimation.CrossFade("a16");
			StartCoroutine(Delay());
		}
	}

	public IEnumerator Delay(){
		yield return new WaitForSeconds(1.0f);
		// This plain SendMessage needs an AnimationIdle receiver on the caster's object.
		control.SendMessage("AnimationIdle");
	}
	
	public override void GoReceiverEnd(string step){
		
	}
	
	public override void ShotReceiverStart(string step){
		if(int.Parse(step) == 1){
			if(data.NeedBlock){
				SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
			}
			control.isInvincible = true;
			StateControl.ShakeCamera(0.05f, 2.5f);
			control.charaAnimation.CrossFade("a16");
		}
	}
	
	public override void ShotReceiverEnd(string step){
		
	}
	
	public override void HitReceiverStart(string step){
		
	}
	
	public override void HitReceiverEnd(string step){
		
	}
	
	public override void EndReceiverStart(string step){
		
	}
	
	public override void EndReceiverEnd(string step){
		StartCoroutine(Delay2());
	}

	public IEnumerator Delay2(){
		yield return new WaitForSeconds(1.0f);
		SkillEnd();
		control.SkillEnd();
		// ActionDead(false) comes after both SkillEnd calls, so the skill is closed before the
		// caster dies.
		control.ActionDead(false);
	}
	
	public override void OnColliderHitTarget(CharaControl tar){
		tar.Hit(data.AtkPercent * control.GAME_Atk);
	}
	
	public override void SkillEndHandle(){
		
	}
}
