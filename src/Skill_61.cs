/*
 * Runs a three-part combo: Go step 1 sets the lock and invincibility, time-scales a41, a42 and
 * a43, and starts a coroutine that idles the caster, then after 0.3 s crossfades a41, a43 and a42,
 * 0.33 s apart, each with a camera shake; collider contacts deal damage and both ends are called
 * at End.
 */
using UnityEngine;
using System.Collections;

public class Skill61DestructiveBladeRE : SkillReceiver {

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
			if(data.NeedBlock){
				SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
			}
			control.isInvincible = true;
			control.charaAnimation["a41"].speed = control.charaAnimation["a41"].length / 0.5f;
			// a42 and a43 are set to last 0.55 s: a 1.1 s clip gets speed 2.
			control.charaAnimation["a42"].speed = control.charaAnimation["a42"].length / 0.55f;
			control.charaAnimation["a43"].speed = control.charaAnimation["a43"].length / 0.55f;
			StartCoroutine(NextAct());
		}
	}
	
	public override void GoReceiverEnd(string step){
		
	}

	public override void ShotReceiverStart(string step){

	}

	IEnumerator NextAct(){
		control.SendMessage("AnimationIdle");
		yield return new WaitForSeconds(0.3f);
		control.charaAnimation.CrossFade("a41");
		StateControl.ShakeCamera(0.2f, 0.1f);
		yield return new WaitForSeconds(0.33f);
		// a43 plays before a42; the order here sets the sequence.
		control.charaAnimation.CrossFade("a43");
		StateControl.ShakeCamera(0.2f, 0.1f);
		yield return new WaitForSeconds(0.33f);
		control.charaAnimation.CrossFade("a42");
		StateControl.ShakeCamera(0.2f, 0.1f);
		yield return new WaitForSeconds(0.33f);
		// The chain takes 0.3 + 3 × 0.33 = 1.29 s before idle and SetAttackAnimationSpeed.
		control.SendMessage("AnimationIdle");
		control.SendMessage("SetAttackAnimationSpeed");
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
