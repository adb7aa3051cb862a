/*
 * Runs a fire attack: Go step 2 sets the lock and invincibility, shakes the camera and queues the
 * three s11 clips, each collider contact deals damage and adds modifier 47 to the target, and both
 * ends are called 1.5 s after End.
 */
using UnityEngine;
using System.Collections;

//火术师强化

public class Skill47FireTornadoRE : SkillReceiver {
	
	protected override void UpdateStateGo() {
		
	}
	
	protected override void UpdateStateShot() {
		
	}
	
	protected override void UpdateStateHit() {
		
	}
	
	protected override void UpdateStateEnd() {
		
	}
	
	public override void GoReceiverStart(string step){
		// Only step 2 acts; a step that is not a number makes int.Parse throw.
		if(int.Parse(step) == 2){
			if(data.NeedBlock){
				SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
			}
			control.isInvincible = true;
			StateControl.ShakeCamera(0.02f, 3.1f);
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
		
	}
	
	public override void EndReceiverStart(string step){
		
	}
	
	public override void EndReceiverEnd(string step){
		StartCoroutine(Delay());
	}

	public IEnumerator Delay(){
		yield return new WaitForSeconds(1.5f);
		SkillEnd();
		control.SkillEnd();
	}

	public override void OnColliderHitTarget(CharaControl tar){
		tar.Hit(data.AtkPercent * control.GAME_Atk);
		// AddComponent adds a new modifier per contact, so a target touched twice carries two of
		// them.
		tar.gameObject.AddComponent<ChaStatusModifier>().SetData(data, 47, true);
	}

	public override void SkillEndHandle(){
		
	}
}
