/*
 * Runs a self-buff skill. Go step 1 makes the caster invincible and may call SetPlayingSkill, and
 * Go step 2 plays s24 alone. Hit-start step 2 plays the sound, adds a ChaStatusModifier with code
 * 6, clears invincibility and ends the caster's skill. A coroutine waits data.DuringTime and then
 * sends Change. EndReceiverEnd ends only this receiver.
 */
using UnityEngine;
using System.Collections;

public class Skill06FinalHitRE : SkillReceiver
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
            control.isInvincible = true;

            if (data.NeedBlock)
                SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
        }
        else if (int.Parse(step) == 2)
        {
            control.charaAnimation.Play("s24", PlayMode.StopAll);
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
        if (int.Parse(step) == 2)
        {
            if (Sound[0] != null && SystemData.isSoundEnable)
                AudioSource.PlayClipAtPoint(Sound[0], Vector3.zero);

            control.gameObject.AddComponent<ChaStatusModifier>().SetData(data, 6, false);
            control.isInvincible = false;
            // control.SkillEnd runs here, before the DuringTime wait, so the caster leaves its
            // skill while the modifier is attached. This receiver's own SkillEnd waits for
            // EndReceiverEnd.
            control.SkillEnd();

            StartCoroutine(CountTime());
        }
    }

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
