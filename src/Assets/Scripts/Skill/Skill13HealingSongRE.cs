/*
 * Runs a skill that hits every character in ChaData.charaControls. Go step 1 may call
 * SetPlayingSkill. Go step 2 makes the caster invincible, plays Sound[0] and chains s11_1 to
 * s11_3. Each hit-end message calls Hit on every entry. EndReceiverEnd ends this receiver and the
 * caster's skill.
 */
using UnityEngine;

public class Skill13HealingSongRE : SkillReceiver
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
            if (Sound[0] != null && SystemData.isSoundEnable)
                AudioSource.PlayClipAtPoint(Sound[0], Vector3.zero);
            control.charaAnimation.CrossFade("s11_1");
            control.charaAnimation.CrossFadeQueued("s11_2");
            control.charaAnimation.CrossFadeQueued("s11_3");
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
        // No enemyType filter is applied here: each entry gets the one-argument Hit with
        // AtkPercent * GAME_Atk, e.g. 1.2 * 50 = 60. An empty array does nothing.
        for (int a = 0; a < ChaData.charaControls.Length; a++)
        {
            ChaData.charaControls[a].Hit(data.AtkPercent * control.GAME_Atk);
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
