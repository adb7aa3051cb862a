/*
 * Applies a timed set of stat changes to the CharaControl on the same object, and later undoes
 * them. SetData multiplies attack, defense, move speed, attack speed and attack range by stored
 * factors, and adds stored deltas to DR, crit and crit damage. Update counts DuringTime down, but
 * only while StateControl.isPlaying is set. When the time runs out, or on death or win,
 * DestroyModifier reverses the change by dividing and subtracting the same stored values. It then
 * clears the effects tagged with FxNum and removes the component.
 */
using UnityEngine;

public class ChaStatusModifier : MonoBehaviour {
	
	public float ATKP = 1;
	public float DEFP = 1;
	public float MOVP = 1;
	public float APDP = 1;
	public float DISP = 1;
	public float DRM;
	public float CriM;
	public float CrDM;
	
	public float DuringTime = 0;
	
	/// <summary>
	/// Effect tag for this modifier; DestroyModifier sends it with DestroyFx so the matching
	/// visuals are removed.
	/// </summary>
	public int FxNum = -1;
	
	CharaControl tar;
	
	public ChaStatusModifier(SkillData data,int skillNum,bool isTar){
		SetData(data,skillNum,isTar);
	}
	
	public void SetData(SkillData data,int skillNum,bool isTar){
		
		tar = GetComponent<CharaControl>();
		if (tar == null)
			Destroy(this);
		else {
			
			if (isTar) {
				// A modifier placed on the target leaves crit and crit damage at 0 and attack
				// speed and range at 1, so only attack, defense, move speed and DR change.
				SetData(data.TarATKPercent,data.TarDEFPercent,data.TarMOVPercent,data.TarDRPercent,0,0,1,1,data.DuringTime,skillNum);
				
			} else{
				SetData(data.OurATKPercent,data.OurDEFPercent,data.OurMOVPercent,data.OurDRPercent,data.OurCritPercent,data.OurCritDPercent,data.OurAPDPercent,data.OurDISPercent,data.DuringTime,skillNum);
			}
			
		}
	}
	
	public void SetData(float atkp,float defp,float movp,float drm,float crim,float crdm,float apdp,float disp,float during,int skillNum){
		
		tar = GetComponent<CharaControl>();
		if (tar == null)
			Destroy(this);
		else {
			
			FxNum = skillNum;
			
			DuringTime = during;
			
			ATKP = atkp;
			DEFP = defp;
			MOVP = movp;
			DRM = drm;
			CriM = crim;
			CrDM = crdm;
			APDP = apdp;
			DISP = disp;
			
			tar.GAME_Atk *= ATKP;
			tar.GAME_Def *= DEFP;
			tar.GAME_MSpd  *= MOVP;
			tar.GAME_DR += DRM;
			tar.GAME_Crit += CriM;
			tar.GAME_CritD += CrDM;
			tar.GAME_ASpd *= APDP;
			tar.GAME_ARange *= DISP;
			
			// Only an attack-speed change needs the attack animation speed refreshed.
			if (APDP != 1){
				SendMessage("SetAttackAnimationSpeed",SendMessageOptions.DontRequireReceiver);
			}
			
		}
	}
	
	void Update () {
		if (StateControl.isPlaying) {
			DuringTime -= Time.deltaTime;
			if (DuringTime<0) {
				DestroyModifier();
			}
		}
	}
	
	public void ActionWhenDead(){
		DestroyModifier();
	}
	
	public void ActionWhenWin(){
		DestroyModifier();
	}
	
	public void DestroyModifier(){
		
		// When no CharaControl was found, nothing is reverted and the component is not destroyed
		// here.
		if (tar != null) {
			
			tar.GAME_Atk /= ATKP;
			tar.GAME_Def /= DEFP;
			tar.GAME_MSpd  /= MOVP;
			tar.GAME_DR -= DRM;
			tar.GAME_Crit -= CriM;
			tar.GAME_CritD -= CrDM;
			tar.GAME_ASpd /= APDP;
			tar.GAME_ARange /= DISP;
			
			if (APDP != 1){
				SendMessage("SetAttackAnimationSpeed",SendMessageOptions.DontRequireReceiver);
			}
			
			foreach (Transform trans in tar.trans) {
				trans.SendMessage("DestroyFx",FxNum,SendMessageOptions.DontRequireReceiver);
			}
			
			Destroy(this);
		}
	}
}
