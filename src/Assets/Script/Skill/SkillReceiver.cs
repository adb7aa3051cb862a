/*
 * Serves as the base for skills that run in four phases: Go, Shot, Hit and End. Each phase has
 * Start and End handlers that take a step string, plus a per-frame handler that Update picks from
 * State_Now. SetSkill binds the caster and SkillData, and Play moves the skill object onto the
 * caster. While the game is playing, Update counts down the reload. When it reaches zero, the
 * object resets to Go, deactivates itself and refreshes the player's skill icon. SkillEnd runs the
 * subclass hook and moves the state to ReLoad, where no per-frame handler runs.
 */
using UnityEngine;

public abstract class SkillReceiver : SkillReceiverDefault
{
    protected abstract void UpdateStateGo();
    protected abstract void UpdateStateShot();
    protected abstract void UpdateStateHit();
    protected abstract void UpdateStateEnd();

    public abstract void GoReceiverStart(string step);
    public abstract void GoReceiverEnd(string step);

    public abstract void ShotReceiverStart(string step);
    public abstract void ShotReceiverEnd(string step);

    public abstract void HitReceiverStart(string step);
    public abstract void HitReceiverEnd(string step);

    public abstract void EndReceiverStart(string step);
    public abstract void EndReceiverEnd(string step);

    public abstract void OnColliderHitTarget(CharaControl tar);

    public AudioClip[] Sound = new AudioClip[4];


    /// <summary>
    /// Means idle or reloading. Update's switch does nothing in this state.
    /// </summary>
    public const int State_ReLoad = -1;
    public const int State_Go = 0;
    public const int State_Shot = 1;
    public const int State_Hit = 2;
    public const int State_End = 3;

    /// <summary>
    /// Chooses which per-frame handler Update runs. SkillEnd sets it to State_ReLoad, and it goes
    /// back to State_Go when the reload runs out.
    /// </summary>
    [HideInInspector]
    public int State_Now;

    [HideInInspector]
    public float ReloadTimeCount;

    #region Constructors

    #endregion

    /// <summary>
    /// Must run before Play, Update or any handler, since they all read control and data.
    /// </summary>
    public override void SetSkill(CharaControl con)
    {
        control = con;
        data = GetComponent<SkillData>();
    }

    /// <summary>
    /// Fills SkillManager's slots. monster is only written when the caster has a target; otherwise
    /// it keeps its old value. player1 to player4 come from the first four characters and become
    /// null when a slot is missing or empty. For example, with 2 characters, player3 and player4
    /// become null.
    /// </summary>
    public void PrePlay()
    {
        SkillManager manager = GetComponent<SkillManager>();
        if (control.actionTarget != null)
            manager.monster = control.actionTarget.gameObject;
        if (ChaData.charaControls.Length > 0 && ChaData.charaControls[0] != null)
            manager.player1 = ChaData.charaControls[0].gameObject;
        else
            manager.player1 = null;
        if (ChaData.charaControls.Length > 1 && ChaData.charaControls[1] != null)
            manager.player2 = ChaData.charaControls[1].gameObject;
        else
            manager.player2 = null;
        if (ChaData.charaControls.Length > 2 && ChaData.charaControls[2] != null)
            manager.player3 = ChaData.charaControls[2].gameObject;
        else
            manager.player3 = null;
        if (ChaData.charaControls.Length > 3 && ChaData.charaControls[3] != null)
            manager.player4 = ChaData.charaControls[3].gameObject;
        else
            manager.player4 = null;
    }

    public void Play()
    {
        // Matches the skill object to the caster's position and facing.
        transform.position = (control.trans.position);
        transform.rotation = control.trans.rotation;

        // Reads SkillData again if data is still null at this point.
        if (data == null)
            data = GetComponent<SkillData>();
    }


    void Update()
    {
        if (StateControl.isPlaying)
        {
            // Reload only counts down while StateControl.isPlaying, so pausing freezes it. For
            // example, a ReloadTimeNow of 3 at 60 frames per second reaches zero after about 180
            // frames.
            data.ReloadTimeNow -= Time.deltaTime;
            if (data.ReloadTimeNow <= 0)
            {
                State_Now = State_Go;
                // SetActive(false) stops Update on later frames, but the rest of this frame still
                // runs.
                gameObject.SetActive(false);
                // Monsters skip the icon refresh entirely.
                if (control.job != ChaData.Job.Monster)
                {
                    if (control.isGod)
                    {
                        // A god-form character only refreshes icon slot 0, and only when this data
                        // is GodSkills[2]. It then returns, which skips this frame's phase switch.
                        if (data == SkillReceiverG.GodSkills[2])//胸章
                        {
                            GUINormalIcons.SetSkillIcon((control as PCControl).ChaID, 0, GUINormalIcons.isActive);
                        }
                        return;
                    }
                    else
                    {
                        // Refreshes every slot that holds this SkillData, so data placed in two
                        // slots refreshes both icons.
                        for (int i = 0; i < control.Skills.Length; i++)
                        {
                            if (control.Skills[i] == data)
                            {
                                GUINormalIcons.SetSkillIcon((control as PCControl).ChaID, i, GUINormalIcons.isActive);
                            }
                        }
                    }
                    
                }
            }
        }

        switch (State_Now)
        {
            case State_ReLoad:
                break;
            case State_Go:
                UpdateStateGo();
                break;
            case State_Shot:
                UpdateStateShot();
                break;
            case State_Hit:
                UpdateStateHit();
                break;
            case State_End:
                UpdateStateEnd();
                break;
        }
    }

    /// <summary>
    /// For example, GAME_Atk 200 and AtkPercent 1.5 give 300, which is the same product the
    /// receivers pass to Hit.
    /// </summary>
    public float SkillDamage()
    {
       return control.GAME_Atk * data.AtkPercent;
    }

    /// <summary>
    /// The hook runs before the state changes, so SkillEndHandle still sees the old State_Now.
    /// </summary>
    public void SkillEnd()
    {
        SkillEndHandle();
        State_Now = State_ReLoad;

        
    }
    public abstract void SkillEndHandle();
    
}
