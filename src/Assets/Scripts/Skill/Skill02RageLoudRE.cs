/*
 * Drives a caster's skill through step-keyed callbacks. Go step 1 may call SetPlayingSkill for the
 * caster's legion. Go step 2 shakes the camera, makes the caster invincible and fades into a16.
 * Hit-end step 1 messages every enemy of the caster's AI enemyType. EndReceiverEnd ends this
 * receiver and then the caster's skill.
 */
using UnityEngine;

public class Skill02RageLoudRE : SkillReceiver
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
        // The step arrives as text, so int.Parse throws FormatException for a non-numeric step.
        // Steps other than 1 and 2 do nothing here.
        if (int.Parse(step) == 1)
        {
            if (data.NeedBlock)
                SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
        }
        else if (int.Parse(step) == 2)
        {
            StateControl.ShakeCamera(0.05f, 0.8f);

            control.isInvincible = true;
            control.charaAnimation.CrossFade("a16");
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
        if (int.Parse(step) == 1)
        {
            Transform[] ts = ChaData.GetEnemys(control.AI.enemyType);
            foreach (Transform t in ts)
            {
                // Damage is AtkPercent times the caster's GAME_Atk, e.g. 1.5 * 120 = 180.
                // DontRequireReceiver lets enemies without a Hit or ChangeTargetByRageLoud method
                // be skipped silently.
                t.SendMessage("Hit", data.AtkPercent * control.GAME_Atk,SendMessageOptions.DontRequireReceiver);
                t.SendMessage("ChangeTargetByRageLoud", control, SendMessageOptions.DontRequireReceiver);
            }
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
