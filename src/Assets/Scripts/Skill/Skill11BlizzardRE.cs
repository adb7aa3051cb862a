/*
 * Runs an area skill on the caster's enemies. Go step 1 may call SetPlayingSkill. Go step 2 makes
 * the caster invincible, shakes the camera and chains s11_1 to s11_3. Each hit-end message damages
 * every enemy and adds a ChaStatusModifier with code 11. EndReceiverEnd does not finish at once
 * but starts Delay.
 */
using UnityEngine;
using System.Collections;

public class Skill11BlizzardRE : SkillReceiver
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
            StateControl.ShakeCamera(0.02f, 3.1f);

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
        Transform[] ts = ChaData.GetEnemys(control.AI.enemyType);
        foreach (Transform t in ts)
        {
            t.SendMessage("Hit", data.AtkPercent * control.GAME_Atk, SendMessageOptions.DontRequireReceiver);
            // AddComponent attaches a fresh modifier to each enemy on every hit-end message, since
            // this method has no step check.
            t.gameObject.AddComponent<ChaStatusModifier>().SetData(data, 11, true);
        }
    }

    public override void EndReceiverStart(string step)
    {

    }

    public override void EndReceiverEnd(string step)
    {
        StartCoroutine(Delay());
    }

    public IEnumerator Delay()
    {
        // A scaled 1.5-second wait comes before SkillEnd and control.SkillEnd. If this GameObject
        // is deactivated first, neither call runs.
        yield return new WaitForSeconds(1.5f);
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
