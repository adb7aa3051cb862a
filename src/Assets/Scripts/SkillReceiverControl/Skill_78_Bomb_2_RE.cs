/*
 * Bomb skill: Go step 1 picks one random character from ChaData.charaControls as the
 * SkillManager's monster. Shot step 1 optionally opens the block window, makes the caster
 * invincible, starts clip s23 and turns the caster toward its target. Collider hits pass the
 * caster along with AtkPercent times GAME_Atk damage, and EndReceiverEnd ends the skill on both
 * sides.
 */
using UnityEngine;

public class Skill78Bomb2RE : SkillReceiver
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
                SkillManager skillMana = GetComponent<SkillManager>();
                // Skipped when the list is empty, leaving monster unchanged; the exclusive upper
                // bound keeps the index in range.
                if (ChaData.charaControls.Length > 0)
                {
                    skillMana.monster = ChaData.charaControls[Random.Range(0, ChaData.charaControls.Length)].gameObject;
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

				control.charaAnimation.CrossFade("s23");

                // Without a target the caster keeps its facing, though invincibility and the
                // animation are already set.
                if (control.actionTarget == null)
                    return;

                control.trans.LookAt(control.actionTarget.trans.position);
                // Keeps only the yaw after LookAt, so a target higher or lower than the caster
                // does not tilt it.
                control.trans.rotation = Quaternion.Euler(0f, control.trans.eulerAngles.y, 0f);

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
        tar.Hit(control, data.AtkPercent * control.GAME_Atk);
    }

    public override void SkillEndHandle()
    {

    }
}
