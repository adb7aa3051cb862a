/*
 * Self-buff skill: Go step 1 optionally opens the block window, and step 2 makes the caster
 * invincible and plays s25 alone. Hit step 1 adds a ChaStatusModifier built from data with 82 and
 * ends the character's skill right away. EndReceiverEnd then closes only the receiver, because
 * control.SkillEnd has already run.
 */
using UnityEngine;
using System.Collections;

public class Skill82FallenRE : SkillReceiver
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

                break;
            case 2:

                control.isInvincible = true;

                // PlayMode.StopAll halts any clip still playing, so s25 is the only clip running.
                control.charaAnimation.Play("s25", PlayMode.StopAll);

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
        switch (int.Parse(step))
        {
            case 1:

                control.gameObject.AddComponent<ChaStatusModifier>().SetData(data, 82, false);
                control.SkillEnd();
                break;
        }
    }

    /// <summary>
    /// Sends "Change" to this object after data.DuringTime seconds of scaled time, for example 4
    /// seconds when DuringTime is 4.
    /// </summary>
    public IEnumerator CountTime()
    {
        yield return new WaitForSeconds(data.DuringTime);
        SendMessage("Change");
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
    }

    public override void OnColliderHitTarget(CharaControl tar)
    {

    }

    public override void SkillEndHandle()
    {

    }
}
