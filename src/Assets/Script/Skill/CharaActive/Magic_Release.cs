/*
 * Puts a timed status effect on the caster itself. Go step 2 plays a28. Hit step 1 makes the
 * caster invincible, claims the legion's playing-skill flag when blocking is required and attaches
 * a modifier tagged 99 to the caster. It then ends the caster's skill at once, while this receiver
 * keeps going. For that reason the End phase's last event only ends this receiver.
 */
using UnityEngine;
using System.Collections;

public class Skill99MagicReleaseRE : SkillReceiver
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
            case 2:
                control.charaAnimation.Play("a28");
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
                control.isInvincible = true;
                if (data.NeedBlock)
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);

                // The modifier goes on the caster's own object and not on a target.
                control.gameObject.AddComponent<ChaStatusModifier>().SetData(data, 99, false);
                control.SkillEnd();
                break;
        }
    }
    public IEnumerator CountTime()
    {
        // The delay comes from the skill's DuringTime. For example, a value of 5 sends Change five
        // seconds after the coroutine starts.
        yield return new WaitForSeconds(data.DuringTime);
        SendMessage("Change");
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
    }

    public override void OnColliderHitTarget(CharaControl tar)
    {

    }

    public override void SkillEndHandle()
    {

    }
}
