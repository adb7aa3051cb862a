/*
 * Dashes the caster into its action target. Go step 1 scales move speed and keeps the ratio in
 * PreMoveSpeed, and Shot step 1 faces the target and turns colliders off. UpdateStateShot,
 * whenever it is called, walks toward the target until CheckAtkRange passes or the target is gone,
 * then records isHit, sets State_Now to 2 and sends Change. Hit step 1 attacks and pushes back
 * only when isHit. EndReceiverEnd restores speed and colliders through SkillEndHandle.
 */
using UnityEngine;

public class Skill04DashBladeRE : SkillReceiver
{
    /// <summary>
    /// The speed multiplier applied at Go step 1. A value of -1 marks that none is applied: this
    /// keeps the multiply from running twice and tells SkillEndHandle whether to divide it back
    /// out.
    /// </summary>
    private float PreMoveSpeed = -1;
    private bool isHit;

    protected override void UpdateStateGo()
    {

    }

    protected override void UpdateStateShot()
    {
        if (control.actionTarget == null || control.actionTarget.isDead)
        {
            isHit = false;
            
            State_Now = 2;
            SendMessage("Change");
            return;
        }

        if (!control.CheckAtkRange())
        {
            control.Move(control.actionTarget.trans.position,false);
        }
        else
        {
            isHit = true;
            State_Now = 2;
            SendMessage("Change");
        }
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
            control.isInvincible = true;

            if (PreMoveSpeed < 0)
            {
                // This sets the speed to MoveSpeed / 80 whatever it was before. With MoveSpeed 160
                // and GAME_MSpd 4, the ratio is 0.5 and speed becomes 2; dividing by 0.5 later
                // returns 4.
                PreMoveSpeed = data.MoveSpeed / 80 / control.GAME_MSpd;
                control.GAME_MSpd *= PreMoveSpeed;
            }
        }
    }

    public override void GoReceiverEnd(string step)
    {

    }

    public override void ShotReceiverStart(string step)
    {
        if (int.Parse(step) == 1)
        {
            
            if (control.actionTarget == null)
                return;

            control.SetAllCollider(false);

            control.trans.LookAt(control.actionTarget.trans.position);
            control.trans.rotation = Quaternion.Euler(0, control.trans.eulerAngles.y, 0);
        }
    }

    public override void ShotReceiverEnd(string step)
    {
        switch (int.Parse(step))
        {
            case 2:
                State_Now = 1;
                break;
        }
    }

    public override void HitReceiverStart(string step)
    {
        if (int.Parse(step) == 1)
        {
            SkillEnd();

            if (isHit)
            {
                control.charaAnimation.CrossFade("a03");
                control.Attack(data.AtkPercent, data.PowPercent);
                // This is a vector of length 0.4 pointing away from the target: a target offset of
                // (3,0,4) gives (-0.24,0,-0.32).
                control.PushBack(Vector3.Normalize(control.actionTarget.trans.position - control.trans.position) * -0.4f);
                StateControl.ShakeCamera(0.5f, 0.2f);
            }
        }
    }

    public override void HitReceiverEnd(string step)
    {
        SendMessage("Change");
    }

    public override void EndReceiverStart(string step)
    {

    }

    public override void EndReceiverEnd(string step)
    {
        SkillEndHandle();
        control.SkillEnd();
    }

    public override void OnColliderHitTarget(CharaControl tar)
    {
        // The action target is excluded here; it takes damage only through control.Attack at hit
        // step 1 when isHit is true.
        if (tar != null && control.actionTarget != tar)
        {
            tar.Hit(control, data.AtkPercent * control.GAME_Atk);
        }
    }

    public override void SkillEndHandle()
    {
        if(PreMoveSpeed > 0)
        {
            control.GAME_MSpd /= PreMoveSpeed;
        }

        control.SetAllCollider(true);
        PreMoveSpeed = -1;
    }
}
