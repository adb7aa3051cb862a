/*
 * On Go step 1 this skill plays a16 and picks up to two different random characters from
 * ChaData.charaControls, storing them as player1 and player2 on this object's SkillManager. Shot
 * step 1 optionally opens the block window and makes the caster invincible. Hits come through
 * OnColliderHitTarget at AtkPercent times GAME_Atk, and EndReceiverEnd ends the skill on both
 * sides.
 */
using UnityEngine;

public class Skill75FallenFire2RE : SkillReceiver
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
                control.charaAnimation.CrossFade("a16");

                SkillManager skillMana = GetComponent<SkillManager>();
                int woman = 0;
                // With no characters neither slot is set; with exactly one, only player1 is set.
                // Random.Range with int bounds excludes the upper bound, so indices stay valid.
                if (ChaData.charaControls.Length > 0)
                {
                    woman = Random.Range(0, ChaData.charaControls.Length);
                    skillMana.player1 = ChaData.charaControls[woman].gameObject;
                }
                if (ChaData.charaControls.Length > 1)
                {
                    int woman2 = Random.Range(0, ChaData.charaControls.Length);
                    // Redraws until the second index differs from the first; with two characters,
                    // each draw repeats the first with a one-in-two chance.
                    while (woman == woman2)
                    {
                        woman2 = Random.Range(0, ChaData.charaControls.Length);
                    }
                    if (ChaData.charaControls.Length > 0)
                    {
                        skillMana.player2 = ChaData.charaControls[woman2].gameObject;
                    }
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
                {
                    //如果需要格挡，点击一次交由系统判断是否已格挡成功
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                }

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
        tar.Hit(data.AtkPercent * control.GAME_Atk);
    }

    public override void SkillEndHandle()
    {

    }
}
