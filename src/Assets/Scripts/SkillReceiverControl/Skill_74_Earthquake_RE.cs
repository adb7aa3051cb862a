/*
 * Ground-strike skill: Go step 1 optionally opens the block window, makes the caster invincible
 * and queues clips s01_1, s01_2 and s01_3 to play in order. Damage comes only from collider
 * contacts, each dealing AtkPercent times GAME_Atk, for example 1.5 × 200 = 300. EndReceiverEnd
 * ends the skill on both the receiver and the character.
 */
using UnityEngine;

public class Skill74EarthquakeRE : SkillReceiver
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
        switch (int.Parse(step))
        {
            case 1:

                if (data.NeedBlock)
                {
                    //如果需要格挡，点击一次交由系统判断是否已格挡成功
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                }

                control.isInvincible = true;

				control.charaAnimation.CrossFade("s01_1");
				// CrossFadeQueued starts each clip after the one before it finishes, so the three
				// play as one sequence.
				control.charaAnimation.CrossFadeQueued("s01_2");
				control.charaAnimation.CrossFadeQueued("s01_3");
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
        tar.Hit(data.AtkPercent * control.GAME_Atk);
    }

    public override void SkillEndHandle()
    {

    }
}
