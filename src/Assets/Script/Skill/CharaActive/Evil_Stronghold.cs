/*
 * Places a status effect on the player's enemies without dealing damage. Go step 2 claims the
 * legion's playing-skill flag when blocking is required, makes the caster invincible and plays
 * a16. Go step 1 does nothing. Hit step 1 collects the enemy objects for ChaData.PlayerEnemys,
 * gives the array to SkillManager and adds a modifier tagged 97 to each enemy. The End phase's
 * last event ends the caster's skill before this receiver's.
 */
using UnityEngine;
using System.Collections;

public class Skill97EvilStrongholdRE : SkillReceiver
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
            case 2:
                if (data.NeedBlock)
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                control.isInvincible = true;
                control.charaAnimation.Play("a16");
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
                GameObject[] tar = ChaData.GetEnemysGameObjects(ChaData.PlayerEnemys);
                GetComponent<SkillManager>().monsters = tar;

                for (int i = 0; i < tar.Length; i++)
                {
                    // No Hit message is sent here, so the enemies only receive the modifier.
                    tar[i].AddComponent<ChaStatusModifier>().SetData(data, 97, false);
                }
                break;
        }
    }

    public override void HitReceiverEnd(string step)
    {

    }

    /// <summary>
    /// Waits 1.3 seconds, ends the caster's skill, then sends Change to this object. SendMessage
    /// without options logs an error if no component has a Change method.
    /// </summary>
    public IEnumerator CountTime()
    {
        yield return new WaitForSeconds(1.3f);
        control.SkillEnd();
        SendMessage("Change");

    }

    public override void EndReceiverStart(string step)
    {

    }

    public override void EndReceiverEnd(string step)
    {
        control.SkillEnd();
        SkillEnd();
    }

    public override void OnColliderHitTarget(CharaControl tar)
    {

    }

    public override void SkillEndHandle()
    {

    }
}
