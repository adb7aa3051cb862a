/*
 * Shrinks the caster away and brings it back at a randomly chosen character's position. Go step 1
 * picks the target and sets the Go state, so each frame Update runs UpdateStateGo to keep
 * tarMonsPos on that target. Shot step 1 switches to the Shot state, which stops that tracking. It
 * also saves the scale and tweens it to zero over 0.6 seconds. Shot step 2 restores the scale and
 * moves the caster to the stored x and z. Collider hits deal damage, and the End phase's last
 * event ends the skill on both this receiver and the caster.
 */
using UnityEngine;

public class Skill93TeleportWaveRE : SkillReceiver
{
    /// <summary>
    /// Captured at Shot step 1, before the tween changes the scale, and restored at Shot step 2.
    /// </summary>
    private Vector3 PreSize = Vector3.one; // 開始傳送前Size
    private GameObject tarMons; //傳送到哪個怪物身上
    /// <summary>
    /// Set to the caster's own position at Go step 1. If there are no characters, the caster
    /// reappears where it stood.
    /// </summary>
    private Vector3 tarMonsPos = Vector3.zero;//傳送出現位置
    #region Constructors

    #endregion
    protected override void UpdateStateGo()
    {
        // The position is refreshed only while State_Now is Go. Leaving Go freezes the last
        // position.
        if (tarMons != null)
            tarMonsPos = tarMons.transform.position;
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
                State_Now = State_Go;

                control.charaAnimation.CrossFade("a16");
                SkillManager Sm = this.gameObject.GetComponent<SkillManager>();
                tarMons = null;
                // Both fields are reset here, so a target from an earlier cast is never reused.
                tarMonsPos = control.trans.position;
                if (ChaData.charaControls.Length > 0)
                {
                    tarMons = ChaData.charaControls[Random.Range(0, ChaData.charaControls.Length)].gameObject;
                    Sm.player1 = tarMons;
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
                State_Now = State_Shot;

                if (data.NeedBlock)
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                StopCoroutine("UpDatePos");
                control.isInvincible = true;
                PreSize = control.trans.localScale;
                // The tween runs by itself over 0.6 seconds. Step 2 later writes PreSize back
                // directly.
                iTween.ScaleTo(control.gameObject, Vector3.zero, 0.6f);
                break;
            case 2:
                if(data.NeedBlock)
                    SkillReceiverDefault.SetPlayingSkill(control.charaLegion, true);
                control.trans.localScale = PreSize;
                // Y is forced to 0. For example, a target at (3, 1.2, -4) puts the caster at (3,
                // 0, -4).
                control.trans.position = new Vector3(tarMonsPos.x, 0, tarMonsPos.z);
                control.charaAnimation.Play("a16");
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
        tar.Hit(control, data.AtkPercent * control.GAME_Atk);
    }

    public override void SkillEndHandle()
    {

    }
}
