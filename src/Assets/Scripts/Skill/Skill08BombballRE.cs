/*
 * Drives a facing strike. Go step 1 may call SetPlayingSkill. Go step 2 makes the caster
 * invincible, fades to a53 and turns to face the action target. Each hit-start message makes the
 * caster attack and shakes the camera. EndReceiverEnd ends this receiver and then the caster's
 * skill.
 */
using UnityEngine;

public class Skill08BombballRE : SkillReceiver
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
        }
        else if (int.Parse(step) == 2)
        {
            control.isInvincible = true;
            control.charaAnimation.CrossFade("a53");

            // With no action target, the caster keeps its facing; invincibility and the animation
            // are already set by this point.
            if (control.actionTarget == null)
                return;

            control.trans.LookAt(control.actionTarget.trans.position);
            control.trans.rotation = Quaternion.Euler(0, control.trans.eulerAngles.y, 0);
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

        // There is no step check, so every hit-start message, whatever its step, runs one more
        // Attack.
        control.Attack(data.AtkPercent, data.PowPercent);
        StateControl.ShakeCamera(0.6f, 0.2f);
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
    }

    public override void OnColliderHitTarget(CharaControl tar)
    {
    }

    public override void SkillEndHandle()
    {
    }
}
