/*
 * Applies modifier 57 to each character in ChaData.charaControls at Hit step 1, after Go step 2
 * has set the lock, invincibility and the three queued s11 clips; a 1.3 s timer then releases the
 * character and sends Change to this object.
 */
using UnityEngine;
using System.Collections;

//羽之祝

public class Skill57FeatherBlessRE : SkillReceiver {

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
		if(int.Parse(step) == 1){
			for(int i = 0; i < ChaData.charaControls.Length; i++){
				// The third SetData argument is false here, as in 43, 53, 55 and 62; the enemy
				// modifiers 46 to 49 pass true.
				ChaData.charaControls[i].gameObject.AddComponent<ChaStatusModifier>().SetData(data, 57, false);
			}
			StartCoroutine(CountTime());
		}
	}
	
	public override void HitReceiverEnd(string step){
		
	}

	public IEnumerator CountTime(){
		yield return new WaitForSeconds(1.3f);
		control.SkillEnd();
		// Change is sent after control.SkillEnd, 1.3 s after Hit step 1.
		SendMessage("Change");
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
