/*
 * Picks up to two different characters and damages whatever its collider hits. Go step 1
 * crossfades a16 and writes random picks from charaControls into SkillManager.player1 and player2.
 * Shot step 1 claims the legion's playing-skill flag when blocking is required and makes the
 * caster invincible. Each collider hit calls the amount-only Hit with attack percentage times the
 * caster's attack. The End phase's last event ends the skill on both this receiver and the caster.
 */
using UnityEngine;

public class Skill98StoneSpear2RE : SkillReceiver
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
                control.charaAnimation.CrossFade("a16");
                SkillManager Sm = this.gameObject.GetComponent<SkillManager>();
                int rand = 0;
                if (ChaData.charaControls.Length > 0)
                {
                    // With int arguments, Random.Range leaves out the maximum, so the index always
                    // falls inside the array.
                    rand = Random.Range(0, ChaData.charaControls.Length);
                    Sm.player1 = ChaData.charaControls[rand].gameObject;
                }
                if (ChaData.charaControls.Length > 1)
                {
                    int rand2 = Random.Range(0, ChaData.charaControls.Length);
                    // Draws again until the second index differs from the first. With at least two
                    // entries the loop ends. With exactly 2 characters, each draw has a one-in-two
                    // chance of picking the other index.
                    while (rand == rand2)
                        rand2 = Random.Range(0, ChaData.charaControls.Length);
                    if (ChaData.charaControls.Length > 0)
                    {
                        Sm.player2 = ChaData.charaControls[rand2].gameObject;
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
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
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
        // This overload takes only the amount and passes no attacker.
        tar.Hit(data.AtkPercent * control.GAME_Atk);
    }

    public override void SkillEndHandle()
    {

    }
}
