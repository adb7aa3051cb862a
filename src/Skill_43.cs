/*
 * Runs a self-buff: Go step 1 sets the side's skill lock when data.NeedBlock is true and makes the
 * caster invincible, Go step 2 crossfades s24, and Shot step 1 crossfades s25, adds status
 * modifier 43 to the caster and starts a timer that sends Change to this object after
 * data.DuringTime seconds.
 */
using UnityEngine;
using System.Collections;

//巫女强化

public class Skill43SpiritOfSwordRE : SkillReceiver {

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
		}
		
		if(int.Parse(step) == 2){
			control.charaAnimation.CrossFade("s24");
		}
	}
	
	public override void GoReceiverEnd(string step){
		
	}
	
	public override void ShotReceiverStart(string step){
		if(int.Parse(step) == 1){
			control.charaAnimation.CrossFade("s25");
			control.gameObject.AddComponent<ChaStatusModifier>().SetData(data, 43, false);
			// The character is released here, before the timer runs, so EndReceiverEnd only has to
			// end the receiver.
			control.SkillEnd();
			StartCoroutine(CountTime());
		}
	}

	public IEnumerator CountTime(){
		yield return new WaitForSeconds(data.DuringTime);
		SendMessage("Change");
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
	}

	public override void OnColliderHitTarget(CharaControl tar){
		
	}

	public override void SkillEndHandle(){
		
	}
}
