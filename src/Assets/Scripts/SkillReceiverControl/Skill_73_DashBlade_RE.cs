/*
 * Dash-and-strike skill: Go step 1 makes the caster invincible and overrides its move speed.
 * During Shot it chases control.actionTarget each frame until CheckAtkRange passes or the target
 * is gone, then sets State_Now to 2 and sends "Change". HitReceiverStart step 1 strikes only if
 * the chase ended in range (isHit), then ends the skill. EndReceiverEnd restores the speed before
 * calling control.SkillEnd. PreMoveSpeed links the speed override in GoReceiverStart to its undo
 * in SkillEndHandle.
 */
using UnityEngine;

public class Skill73DashBladeRE : SkillReceiver
{
    /// <summary>
    /// Set by the chase in UpdateStateShot: true only when the target came into attack range, false
    /// when it died or was gone.
    /// </summary>
    private bool isHit;
    /// <summary>
    /// Factor applied to control.GAME_MSpd; -1 means no override is active.
    /// </summary>
    private float PreMoveSpeed = -1;

    protected override void UpdateStateGo()
    {

    }

    protected override void UpdateStateShot()
    {

        if (control.actionTarget == null || control.actionTarget.isDead == true)
        {
            isHit = false;
            State_Now = 2;
            SendMessage("Change");
            return;
        }

        if (control.CheckAtkRange() == false)
        {
            control.Move(control.actionTarget.trans.position, false);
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
        switch (int.Parse(step))
        {
            case 1:
                if (data.NeedBlock)
                {
                    //如果需要格挡，点击一次交由系统判断是否已格挡成功
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                }

                control.isInvincible = true;

                // The guard stops a repeated step 1 from stacking factors. The product leaves
                // GAME_MSpd at MoveSpeed / 80: with MoveSpeed 120 and GAME_MSpd 3, the factor is
                // 1.5 / 3 = 0.5 and the speed becomes 1.5.
                if (PreMoveSpeed < 0)
                {
                    PreMoveSpeed = ((float)data.MoveSpeed / 80f) / control.GAME_MSpd;
                    control.GAME_MSpd *= PreMoveSpeed;
                }
                break;
        }
    }

    public override void GoReceiverEnd(string step)
    {
    }

    public override void ShotReceiverStart(string step)
    {
        switch (int.Parse(step))
        {
            case 1:

                if (control.actionTarget == null)
                    return;

                control.trans.LookAt(control.actionTarget.trans.position);
                control.trans.rotation = Quaternion.Euler(0f, control.trans.eulerAngles.y, 0f);
                break;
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
        switch (int.Parse(step))
        {
            case 1:

                if (isHit)
                {
                    control.SendMessage("AnimationAttackByNum", SendMessageOptions.RequireReceiver);
                    control.Attack(data.AtkPercent, data.PowPercent);
                    // Pushes the caster 0.2 units back, away from the target.
                    control.PushBack(Vector3.Normalize(control.actionTarget.trans.position - control.trans.position) * -0.2f);
                    StateControl.ShakeCamera(0.5f, 0.2f);
                }

                SkillEnd();

                break;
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
        

    }

    public override void SkillEndHandle()
    {
        if (PreMoveSpeed > 0)
        {
            // Dividing by the same factor undoes the override: 1.5 / 0.5 gives back 3.
            control.GAME_MSpd /= PreMoveSpeed;

        }
        PreMoveSpeed = -1;
    }
}
