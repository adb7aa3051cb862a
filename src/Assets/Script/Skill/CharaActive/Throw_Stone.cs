/*
 * Throws at one randomly chosen character, and the choice is kept in tar between phases. Go step 1
 * picks a random index, gives that character's object to SkillManager.player1 and keeps its
 * control. Shot step 1 claims the legion's playing-skill flag when blocking is required and makes
 * the caster invincible. If the target is still alive, it also faces the target and plays a01. Hit
 * step 1 deals damage, adds condition 1 and clears tar. The End phase's last event ends the skill
 * on both this receiver and the caster.
 */
using UnityEngine;

public class Skill92ThrowStoneRE : SkillReceiver
{
    /// <summary>
    /// Stays null until Go step 1 finds at least one character, and is cleared after the hit. It is
    /// checked for null and isDead before each use.
    /// </summary>
    private CharaControl tar;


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
                SkillManager Sm = this.gameObject.GetComponent<SkillManager>();
                if (ChaData.charaControls.Length > 0)
                {
                    int rand = Random.Range(0, ChaData.charaControls.Length);
                    Sm.player1 = ChaData.charaControls[rand].gameObject;
                    
                    // The same index is used for SkillManager and for tar, so both refer to one
                    // character.
                    tar = ChaData.charaControls[rand];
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
                if (data.NeedBlock)
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                control.isInvincible = true;

                // The flag and invincibility are set before this check, so they stay set even when
                // the target is missing or dead.
                if (tar == null || tar.isDead)
                    return;
                control.trans.LookAt(tar.trans.position);
                control.trans.rotation = Quaternion.Euler(0, control.trans.eulerAngles.y, 0);
                control.charaAnimation.Play("a01");
                break;
        }
    }

    public override void ShotReceiverEnd(string step)
    {

    }

    public override void HitReceiverStart(string step)
    {
        switch (int.Parse(step))
        {
            case 1:
                if (tar == null || tar.isDead)
                    return;
                tar.Hit(data.AtkPercent * control.GAME_Atk);
                tar.HitPlusCondition(1);
                // Clearing tar turns any later Hit step 1 event into a no-op until the next Go
                // step 1 picks again.
                tar = null;
                break;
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
