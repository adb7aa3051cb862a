/*
 * Runs a melee skill whose setup happens entirely in the Shot phase. Shot step 1 claims the
 * legion's playing-skill flag when blocking is required, plays a16 and makes the caster
 * invincible. Each collider hit deals attack percentage times the caster's attack to the struck
 * character. The End phase's last event ends the skill on both this receiver and the caster.
 */
using UnityEngine;

public class Skill96CrossChopRE : SkillReceiver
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
    }

    public override void GoReceiverEnd(string step)
    {



    }

    public override void ShotReceiverStart(string step)
    {
        switch (int.Parse(step))
        {
            case 1:
                if (data.NeedBlock)
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                control.charaAnimation.Play("a16");
                control.isInvincible = true;
                break;
        }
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
    }

    public override void OnColliderHitTarget(CharaControl tar)
    {
        // tar is used here without a null check, so the caller must pass a live character.
        tar.Hit(control, data.AtkPercent * control.GAME_Atk);
        
    }

    public override void SkillEndHandle()
    {

    }
}
