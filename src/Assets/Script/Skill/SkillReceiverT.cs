/*
 * Of all the step callbacks, only three act. The Go start callback runs only for step "1", which
 * is parsed as an integer. A collider hit passes SkillDamage to the target's Hit with this
 * character as the source. The End end callback closes the skill on the receiver first and then on
 * the character. All other overrides are empty.
 */
using UnityEngine;

// 通用技能接收器: 技能本身没有特别动作时, 由步骤走完 Go → Shot → Hit → End
// 第 1 步开始: 占用技能 (NeedBlock) 并无敌; 命中: 造成技能伤害; End 结束: 技能冷却, 角色回到待机
public class SkillReceiverT : SkillReceiver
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
        // int.Parse throws when step is not numeric text.
        if (int.Parse(step) == 1)
        {
            if (data.NeedBlock)
                SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
            control.isInvincible = true;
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
        tar.Hit(control, SkillDamage());
    }

    public override void SkillEndHandle()
    {
    }
}
