/*
 * Runs a collider-driven skill. Go step 1 may call SetPlayingSkill, shakes the camera, fades to
 * s24 and makes the caster invincible. OnColliderHitTarget sends Hit to each target passed in.
 * EndReceiverEnd ends this receiver and the caster's skill, then clears the caster's
 * invincibility.
 */
using UnityEngine;

public class Skill12ThunderRE : SkillReceiver
{

    protected override void UpdateStateGo()
    {

    }

    protected override void UpdateStateShot()
    {

    }

    protected override void UpdateStateHit()
    {

    }

    protected override void UpdateStateEnd()
    {
    }

    public override void GoReceiverStart(string step)
    {

        if (int.Parse(step) == 1)
        {
            if (data.NeedBlock)
                SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);

            StateControl.ShakeCamera(0.05f, 3.1f);
            control.charaAnimation.CrossFade("s24");
            control.isInvincible = true;
        }
    }

    public override void GoReceiverEnd(string step)
    {
    }

    public override void ShotReceiverStart(string step)
    {
    }

    public override void ShotReceiverEnd(string step)
    {
    }

    public override void HitReceiverStart(string step)
    {
    }

    public override void HitReceiverEnd(string step)
    {
    }

    public override void EndReceiverStart(string step)
    {
    }

    public override void EndReceiverEnd(string step)
    {
        SkillEnd();
        control.SkillEnd();
        control.isInvincible = false;
    }

    public override void OnColliderHitTarget(CharaControl tar)
    {
        // This goes through SendMessage with DontRequireReceiver, so a target whose components
        // lack Hit takes nothing and no error is logged. Damage is AtkPercent * GAME_Atk.
        tar.SendMessage("Hit", data.AtkPercent * control.GAME_Atk,SendMessageOptions.DontRequireReceiver);
    }

    public override void SkillEndHandle()
    {
    }
}
