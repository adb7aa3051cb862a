/*
 * Runs a skill from its phase step events. Go step 1 claims the legion's playing-skill flag when
 * the skill data asks for blocking, and it makes the caster invincible. Go step 2 crossfades into
 * a looping pose. Shot step 1 ends that loop and plays the closing clip. Each collider hit deals
 * the skill's attack percentage times the caster's attack to the struck character. The End phase's
 * last event ends the skill on both this receiver and the caster.
 */
using UnityEngine;

public class Skill83BlackBombRE : SkillReceiver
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
        // The step arrives as text. int.Parse throws on anything that is not an integer, and step
        // values with no case do nothing.
        switch (int.Parse(step))
        { 
            case 1:
                if (data.NeedBlock)
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                control.isInvincible = true;
                break;
            case 2:
                // The loop mode is set before the clip is queued, so s01_2 keeps repeating after
                // s01_1 until the Shot phase switches it back to Once.
                control.charaAnimation["s01_2"].wrapMode = WrapMode.Loop;
                control.charaAnimation.CrossFade("s01_1");
                control.charaAnimation.CrossFadeQueued("s01_2");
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
                // Setting Once ends the loop that Go step 2 started, so the held pose stops
                // repeating while s01_3 fades in.
                control.charaAnimation["s01_2"].wrapMode = WrapMode.Once;
                control.charaAnimation.CrossFade("s01_3");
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
        if (tar != null)
        {
            // Example: AtkPercent 1.5 with GAME_Atk 200 passes 300 to Hit.
            tar.Hit(control, data.AtkPercent * control.GAME_Atk);
        }
    }

    public override void SkillEndHandle()
    {
      
    }


}
