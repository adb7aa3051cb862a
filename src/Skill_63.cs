/*
 * Runs an attack: Go step 1 crossfades a16, Shot step 1 sets the lock when data.NeedBlock is true
 * and makes the caster invincible, and each collider contact deals damage without passing the
 * caster.
 */
using UnityEngine;

//诸侯炎

public class Skill63FallenFireRE : SkillReceiver {
	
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
		}
	}
	
	public override void GoReceiverEnd(string step){
		
	}
	
	public override void ShotReceiverStart(string step){
		// Unlike most receivers here, the lock and invincibility wait for Shot rather than Go.
		if(int.Parse(step) == 1){
			if(data.NeedBlock){
				SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
			}
			control.isInvincible = true;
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
		SkillEnd();
		// Both ends are called right at End.
		control.SkillEnd();
	}
	
	public override void OnColliderHitTarget(CharaControl tar){
		tar.Hit(data.AtkPercent * control.GAME_Atk);
	}
	
	public override void SkillEndHandle(){
		
	}
}
