/*
 * Fires a timed series of attacks at the caster's current action target. Go step 1 claims the
 * legion's playing-skill flag when blocking is required and makes the caster invincible. It then
 * turns the caster on the ground plane toward its target and plays the cast animation. Hit step 1
 * starts a coroutine that calls the caster's Attack five times over one second. The End phase's
 * last event ends the skill on both this receiver and the caster.
 */
using UnityEngine;
using System.Collections;

public class Skill89ConvictRE : SkillReceiver
{
    #region Constructors

    #endregion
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
        switch (int.Parse(step))
        {
            case 1:
                if (data.NeedBlock)
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                control.isInvincible = true;
                break;
        }
        // This second switch runs after the first one. As a result, invincibility and the flag are
        // already set even when there is no target and the facing step returns early.
        switch (int.Parse(step))
        {
            case 1:
                if (control.actionTarget == null)
                    return;
                control.trans.LookAt(control.actionTarget.trans.position);
                // Only the yaw from LookAt is kept, so the caster does not tilt when the target
                // stands higher or lower.
                control.trans.rotation = Quaternion.Euler(0, control.trans.eulerAngles.y, 0);
                control.charaAnimation.Play("a66");
                break;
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
        switch (int.Parse(step))
        {
            case 1:
                StartCoroutine(Bullet());

                break;
        }
    }

    /// <summary>
    /// With 5 shots over 1.0 second, the wait between Attack calls is 0.2 seconds. The last wait
    /// follows the fifth attack, so the coroutine finishes about one second after it starts.
    /// </summary>
    IEnumerator Bullet()
    {
        #region 設定屬性
        int BCount = 5;// 發射數量
        float TotalTime = 1.0f;// 發射所需時間
        #endregion
        for (int i = 0; i < BCount; i++)
        {
            control.Attack(data.AtkPercent, data.PowPercent);
            yield return new WaitForSeconds(TotalTime / BCount);
        }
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
