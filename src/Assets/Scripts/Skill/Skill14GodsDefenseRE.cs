/*
 * Applies a timed status to all characters. Go step 1 may call SetPlayingSkill, and Go step 2
 * makes the caster invincible and chains s01_1 to s01_3. Hit-end attaches a ChaStatusModifier with
 * code 14 and flag true to every entry in ChaData.charaControls. CountTime then waits a fixed 1.3
 * seconds, ends the caster's skill and sends Change. EndReceiverEnd ends only this receiver.
 */
using UnityEngine;
using System.Collections;

public class Skill14GodsDefenseRE : SkillReceiver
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
            
            control.charaAnimation.CrossFade("s01_1");
            control.charaAnimation.CrossFadeQueued("s01_2");
            control.charaAnimation.CrossFadeQueued("s01_3");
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
        for (int a = 0; a < ChaData.charaControls.Length; a++)
        {
            ChaData.charaControls[a].gameObject.AddComponent<ChaStatusModifier>().SetData(data, 14, true);
        }

        StartCoroutine(CountTime());
    }

    public IEnumerator CountTime()
    {
        // The wait is fixed rather than taken from data.DuringTime. control.SkillEnd runs before
        // Change is sent, so the caster's skill is already over when Change is handled.
        yield return new WaitForSeconds(1.3f);
        control.SkillEnd();
        SendMessage("Change");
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
