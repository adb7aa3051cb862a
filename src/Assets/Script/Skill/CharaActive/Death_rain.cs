/*
 * Damages every enemy at once and leaves a status effect on each one. Go step 1 claims the
 * legion's playing-skill flag when blocking is required, makes the caster invincible and chains
 * three clips. Hit step 1 collects the enemy objects for the caster AI's enemy type and hands that
 * array to SkillManager. Each enemy then gets a Hit message and a modifier tagged with skill id
 * 87. The End phase's last event ends the skill on both this receiver and the caster.
 */
using UnityEngine;

public class Skill87DeathRainRE : SkillReceiver
{
    #region Constructors

    #endregion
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
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                control.isInvincible = true;
                // CrossFade starts s01_1, and each CrossFadeQueued waits for the clip before it,
                // so the three clips play in order.
                control.charaAnimation.CrossFade("s01_1");
                control.charaAnimation.CrossFadeQueued("s01_2");
                control.charaAnimation.CrossFadeQueued("s01_3");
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
                GameObject[] mons = ChaData.GetEnemysGameObjects(control.AI.enemyType);
                // SkillManager's monsters field gets the same array that the loop damages, so both
                // work on the same set of enemies.
                GetComponent<SkillManager>().monsters = mons;
                foreach (GameObject obj in mons)
                {
                    // With DontRequireReceiver, objects that have no Hit method are skipped
                    // without an error. The amount is AtkPercent × GAME_Atk, for example 2 × 150 =
                    // 300.
                    obj.SendMessage("Hit", data.AtkPercent * control.GAME_Atk, SendMessageOptions.DontRequireReceiver);
                    // A new modifier component is added on each cast, so two casts leave two
                    // modifiers on the same enemy.
                    obj.AddComponent<ChaStatusModifier>().SetData(data, 87, true);
                }
                break;
        }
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

    }

    public override void SkillEndHandle()
    {

    }
}
