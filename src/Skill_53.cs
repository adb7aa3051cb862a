/*
 * Grows the caster: Go step 1 sets the lock and invincibility, crossfades a16, scales the object
 * to twice its size over 2 s, adds modifier 53 to the caster and sends AnimationIdle after 1 s; at
 * End the collider radius is doubled and both ends are called.
 */
using UnityEngine;
using System.Collections;

//巨人匿

public class Skill53HugeRE : SkillReceiver {
	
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
			control.charaAnimation.CrossFade("a16");
			// The target is twice the current localScale, so a scale of 1 ends at 2.
			iTween.ScaleTo(control.gameObject, control.trans.localScale * 2.0f, 2.0f);
			control.gameObject.AddComponent<ChaStatusModifier>().SetData(data, 53, false);
			StartCoroutine(Delay());
		}
	}

	public IEnumerator Delay(){
		yield return new WaitForSeconds(1.0f);
		control.SendMessage("AnimationIdle");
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
		// Doubling is relative, so a second cast makes the radius 4 times its start.
		control.colliderRadius *= 2.0f;
		SkillEnd();
		control.SkillEnd();
	}
	
	public override void OnColliderHitTarget(CharaControl tar){
		
	}
	
	public override void SkillEndHandle(){
		
	}
}
