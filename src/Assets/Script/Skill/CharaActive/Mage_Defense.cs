/*
 * Places a status effect on every character in ChaData.charaControls. Go step 1 only claims the
 * legion's playing-skill flag when blocking is required. Go step 2 makes the caster invincible and
 * chains three clips. The Hit phase's end event adds a modifier tagged 88 to each character. The
 * End phase's last event ends the caster's skill before this receiver's.
 */
using UnityEngine;
using System.Collections;

public class Skill88MageDefenseRE : SkillReceiver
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
                break;
            case 2:
                // Invincibility starts at step 2 here, after the flag was claimed at step 1.
                control.isInvincible = true;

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
        
    }
    public override void HitReceiverEnd(string step)
    {
        // The step value is not checked here, so every HitReceiverEnd event adds another modifier
        // to each character. Two events in one cast stack two modifiers.
        for (int i = 0; i < ChaData.charaControls.Length; i++)
        {
            ChaData.charaControls[i].gameObject.AddComponent<ChaStatusModifier>().SetData(data, 88, true);
        }
    }
    
    /// <summary>
    /// Waits 1.3 seconds, then sends Change to this object. Without options, SendMessage logs an
    /// error when no component has Change.
    /// </summary>
    public IEnumerator CountTime()
    {
        yield return new WaitForSeconds(1.3f);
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
