/*
 * Hits each target that the collider reports, skipping control._preActionTarget, and then heals
 * the receiver's character through drain. The shared SkillReceiverG.iSCritAtk flag decides the
 * crit for both the hit and the heal.
 */
using UnityEngine;

public class GodGuRE : SkillReceiverDefault
{
    public override void SetSkill(CharaControl control)
    {
    }

    public void OnColliderHitTarget(CharaControl tar)
    {
        if (tar == control._preActionTarget)
            return;

        Vector3 hitDirection = Vector3.Normalize(tar.trans.position - control.trans.position);
        tar.Hit(control, control.GAME_Atk, control.GAME_Pow, hitDirection, SkillReceiverG.iSCritAtk, control.GAME_CritD);
        // The heal is Atk × DrainBlood, multiplied by CritD on a crit, and capped at MaxHp. For
        // example, Atk 100, DrainBlood 0.1 and CritD 1.5 give +15.
        if (control.GAME_DrainBlood > 0.0f)
        {
            if (SkillReceiverG.iSCritAtk)
                control.GAME_Hp += control.GAME_Atk * control.GAME_CritD * control.GAME_DrainBlood;
            else
                control.GAME_Hp += control.GAME_Atk * control.GAME_DrainBlood;
            if (control.GAME_Hp > control.GAME_MaxHp)
                control.GAME_Hp = control.GAME_MaxHp;
        }
    }
}
