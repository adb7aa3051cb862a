/*
 * Damages every enemy when the Hit phase ends. Go step 1 claims the legion's playing-skill flag
 * when blocking is required, makes the caster invincible and plays a16. HitReceiverEnd step 1
 * collects the enemy transforms for the caster AI's enemy type. It then sends each one a Hit
 * message with AtkPercent × GAME_Atk. The End phase's last event ends the skill on both this
 * receiver and the caster.
 */
using UnityEngine;

public class Skill95WerebatCrushRE : SkillReceiver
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
                control.charaAnimation.Play("a16");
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

    }

    public override void HitReceiverEnd(string step)
    {
        switch (int.Parse(step))
        {
            case 1:
                // Unlike the array-based receivers, this one gets no status modifier and does not
                // fill SkillManager's list.
                Transform[] enemys = ChaData.GetEnemys(control.AI.enemyType);
                foreach (Transform enemy in enemys)
                {
                    // SendMessage on a Transform reaches every component on that GameObject.
                    // DontRequireReceiver skips objects that have no Hit method without an error.
                    enemy.SendMessage("Hit", data.AtkPercent * control.GAME_Atk, SendMessageOptions.DontRequireReceiver);
                }
                break;
        }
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
