/*
 * Taunt skill: Go step 1 optionally opens the block window, and step 2 makes the caster invincible
 * and plays a16 alone. Hit step 1 damages every enemy of the caster's AI type, asks each to
 * retarget onto the caster, plays the first sound and adds a ChaStatusModifier. It ends the
 * character's skill at once, but sends "Change" only after data.DuringTime seconds, through
 * CountTime. EndReceiverEnd closes only the receiver, since control.SkillEnd has already run.
 */
using UnityEngine;
using System.Collections;

public class Skill76ProvokeRE : SkillReceiver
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

				control.charaAnimation.Play("a16", PlayMode.StopAll);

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

                Transform[] targets = ChaData.GetEnemys(control.AI.enemyType);

                foreach (Transform target in targets)
                {
                    // DontRequireReceiver lets transforms without a Hit or ChangeTargetByRageLoud
                    // handler be skipped without an error.
                    target.SendMessage("Hit", data.AtkPercent * control.GAME_Atk, SendMessageOptions.DontRequireReceiver);

                    //更改嘲讽对象加入战斗
                    target.SendMessage("ChangeTargetByRageLoud", control, SendMessageOptions.DontRequireReceiver);
                }

                if (Sound[0] != null && SystemData.isSoundEnable == true)
                    AudioSource.PlayClipAtPoint(Sound[0], Vector3.zero);

                control.gameObject.AddComponent<ChaStatusModifier>().SetData(data, 1, false);
                control.SkillEnd();
                StartCoroutine(CountTime());
                break;
        }
    }

    public IEnumerator CountTime()
    {
        // WaitForSeconds uses scaled time, so with DuringTime 5 the message comes five game
        // seconds after the hit.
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
