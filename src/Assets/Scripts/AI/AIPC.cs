/*
 * Runs a player-side character through PCControl. SetAI stores the search distance and target
 * mode, joins the player legion and layer, and picks the enemy list: PlayerEnemys ({-1}) when
 * attack is positive, otherwise MonsterEnemys ({0,4}). While active, Update makes an idle
 * non-Priest attack whatever GetTarget yields, and a hit from an enemy legion triggers a
 * counterattack when no action is running.
 */
using UnityEngine;
public class AIPC : AIDefault
{
	/// <summary>
	/// Any value other than -1 or 0 makes GetTarget return null.
	/// </summary>
	public int AITarget = 0;	//-1, nearest enemy, 0, only self
	public float SituationByHP;
	[HideInInspector]
	public PCControl control;
	void Awake ()
	{
		ConsiderTime = 0;
		control = GetComponent<PCControl>();
	}
 	
	public override void Go(bool act){
		if(act != isActive){
			control.actionTarget = null;
			control.moveTarget = control.trans.position;
		}
		isActive = act;
		AIConsiderTime = ConsiderTime = 0;
	}
	
	public override void SetAI(float dis, int AITar){
		autoDistance = dis;
		AITarget = AITar;
		control.AI = this;
		gameObject.layer = ChaData.PlayerLegionData[1];
		control.charaLegion = ChaData.PlayerLegionData[0];
		if(control.GAME_Atk > 0){
			enemyType = ChaData.PlayerEnemys;
		}else{
			enemyType = ChaData.MonsterEnemys;
		}
		control.ResetChara(false);
		control.isInvincible = false;
		control.isControlable = true;
	}
	
	void Update(){
		if(isActive){
			if(control.GetActionNow() <= 0 && control.job != ChaData.Job.Priest){
				control.ActionAttack(GetTarget());
			}
		}
	}
	
	public override void ChangeTargetByHit(CharaControl cha){
		if(cha == null || !isActive) return;
		if(control.GetActionNow() == 0 && IsEnemy(cha.charaLegion)){
			control.ActionAttack(cha);
		}
	}
	
	public override CharaControl GetTarget(float dis){
		CharaControl target = null;
		float closest = float.MaxValue;
		switch(AITarget){
			case -1:
			CharaControl[] controls = ChaData.GetEnemyControls(enemyType);
			for(int i = 0;i < controls.Length; i++){
				// Invincible candidates are skipped.
				if(!controls[i].isInvincible){
					// Squared distance on the ground plane with z shrunk to 0.6; for dx 3 and dz 5
					// this is 3²+3² = 18.
					float diff = (new Vector2(control.trans.position.x - controls[i].trans.position.x,
					                          (control.trans.position.z - controls[i].trans.position.z) * 0.6f)).sqrMagnitude;
					// The reach adds both collider radii; with dis 2 and radii 0.5 each, the limit
					// is 3² = 9. Because of <=, on a tie the later candidate wins.
					if(diff <= Mathf.Pow(dis + control.colliderRadius + controls[i].colliderRadius, 2) && diff <= closest){
						target = controls[i];
						closest = diff;
					}
				}
			}
			break;
			case 0:
			// Self mode returns the character only while it is hurt; at full HP the result is
			// null.
			if(control.GAME_Hp < control.GAME_MaxHp) return control;
			break;
		}
		return target;
	}
}
