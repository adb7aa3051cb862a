/*
 * Runs a three-hit combo: Shot step 1 sets the lock and invincibility, time-scales a02, a03 and
 * a04, starts a02 with a camera shake and hands off to a coroutine that crossfades a03 then a04,
 * 0.17 s apart, each with its own shake; collider contacts deal damage and both ends are called at
 * End.
 */
using UnityEngine;
using System.Collections;

//狼影舞

public class Skill60WolfDanceRE : SkillReceiver {

	protected override void UpdateStateGo() {
		
	}

	protected override void UpdateStateShot() {
		
	}

	protected override void UpdateStateHit() {
		
	}

	protected override void UpdateStateEnd() {
		
	}

	public override void GoReceiverStart(string step){
		
	}

	public override void GoReceiverEnd(string step){
		
	}

	public override void ShotReceiverStart(string step){
		if(int.Parse(step) == 1){
			if(data.NeedBlock){
				SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
			}
			control.isInvincible = true;
			// Speed = length / target time: a 0.6 s a02 gets speed 2 to last 0.3 s, and a03 and
			// a04 are set to last 0.35 s.
			control.charaAnimation["a02"].speed = control.charaAnimation["a02"].length / 0.3f;
			control.charaAnimation["a03"].speed = control.charaAnimation["a03"].length / 0.35f;
			control.charaAnimation["a04"].speed = control.charaAnimation["a04"].length / 0.35f;
			control.charaAnimation.CrossFade("a02");
			StateControl.ShakeCamera(0.2f, 0.1f);
			StartCoroutine(NextAct());
		}
	}

	IEnumerator NextAct(){
		yield return new WaitForSeconds(0.17f);
		control.charaAnimation.CrossFade("a03");
		StateControl.ShakeCamera(0.2f, 0.1f);
		yield return new WaitForSeconds(0.17f);
		control.charaAnimation.CrossFade("a04");
		StateControl.ShakeCamera(0.2f, 0.1f);
		yield return new WaitForSeconds(0.17f);
		// After the third 0.17 s wait the caster goes idle and SetAttackAnimationSpeed is sent.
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
