/*
 * Runs a rapid-punch attack: Go step 1 stretches a16 to last 2 s, Shot step 1 sets the lock and
 * invincibility, shakes the camera and replays a01 twenty times within 1 s, and collider contacts
 * deal damage until both ends are called at End.
 */
using UnityEngine;
using System.Collections;

//焚决

public class Skill51HundredCrackFistRE : SkillReceiver {
	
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
			// Speed = length / 2.0 makes any clip last 2 s: a 1.0 s clip gets speed 0.5.
			control.charaAnimation["a16"].speed = control.charaAnimation["a16"].length / 2.0f;
		}
	}
	
	public override void GoReceiverEnd(string step){
		
	}
	
	public override void ShotReceiverStart(string step){
		if(int.Parse(step) == 1){
			if(data.NeedBlock){
				SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
			}
			control.isInvincible = true;
			StateControl.ShakeCamera(0.05f, 1.0f);
			StartCoroutine(Fist());
		}
	}

	IEnumerator Fist(){
		int FistCount = 20;
		float TotalTime = 1.0f;
		// Each punch gets 1.0 / 20 = 0.05 s, so a 0.5 s a01 clip plays at speed 10.
		control.charaAnimation["a01"].speed = control.charaAnimation["a01"].length / (TotalTime / FistCount) ;
		for(int i = 0; i < FistCount; i++){
			control.charaAnimation.Play("a01");
			yield return new WaitForSeconds(TotalTime / FistCount);
		}
		// Speed goes back to 1.0 after the last punch so later a01 plays run at normal rate.
		control.charaAnimation["a01"].speed = 1.0f;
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
		SkillEnd();
		control.SkillEnd();
	}
	
	public override void OnColliderHitTarget(CharaControl tar){
		tar.Hit(control, data.AtkPercent * control.GAME_Atk);
	}
	
	public override void SkillEndHandle(){
		
	}
}
