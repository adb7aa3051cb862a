/*
 * Turns a character into a god for data.DuringTime seconds after its god skill ends. It hands that
 * character copies of the god attack and skill objects through the static GodSkills slots. It also
 * keeps one cooldown, shared by every character's god skill, in the static ReloadTime fields. Each
 * LateUpdate copies the caster's own cooldown into these statics, and receivers enabled later pick
 * it up. When a receiver is disabled after its cooldown has run out, the other characters' god
 * skill icons come back. The static AttackStart, AttackEnd and PrePlay methods serve the god's
 * normal attacks.
 */
using UnityEngine;
using System.Collections;

// 神化技能的接收器: 施放完毕后角色变身为神 (isGod), 持续 DuringTime 秒.
// 神的普通攻击放出攻击特效 (GodSkills[0], 暴击 GodSkills[1]), 技能栏只剩神技 (GodSkills[2]).
// 各角色的神化技能共用一个冷却 (ReloadTime / ReloadTimeNow).
public class SkillReceiverG : SkillReceiverT
{
    // 0 普通攻击特效, 1 暴击攻击特效, 2 神技
    public static SkillData[] GodSkills = new SkillData[3];
    // 共用冷却
    public static float ReloadTime = 30.0f;
    public static float ReloadTimeNow = -1.0f;
    // 这次普通攻击是否暴击 (攻击特效算伤害用)
    public static bool iSCritAtk = false;
    // 神身上的变身特效
    public static Transform TransformEffect = null;

    // 神的技能 (同 GodSkills 的序号) 与变身特效的预设
    public SkillData[] godSkillPrefabs = new SkillData[3];
    public Transform transformEffect;

    // 现在的神
    private static CharaControl god = null;
    // 这次普通攻击放出的特效
    private static GameObject attackNow = null;

    private SkillData[] godSkillCopies = new SkillData[3];

    // 施放: 开始共用冷却, 其他角色的神化技能不能用
    public new void Play()
    {
        // Play hides the base method rather than overriding it, so only calls made through a
        // SkillReceiverG reference run this version. It starts the shared cooldown and switches
        // off the other characters' god skill icons.
        base.Play();
        ReloadTime = data.ReloadTime;
        ReloadTimeNow = data.ReloadTimeNow;
        SetPCIcons(false);
    }

    /// <summary>
    /// Example: if 12 s of shared cooldown remain and this skill's own cooldown is 0, this skill
    /// takes over the remaining 12 s.
    /// </summary>
    void OnEnable()
    {
        // 接手还没结束的共用冷却 (施放者倒下后换人倒数, 或复活时)
        if (data != null && ReloadTimeNow > data.ReloadTimeNow)
            data.ReloadTimeNow = ReloadTimeNow;
    }

    void LateUpdate()
    {
        // 共用冷却跟着本技能的冷却 (SkillReceiver.Update 倒数)
        if (data == null)
            return;
        ReloadTime = data.ReloadTime;
        ReloadTimeNow = data.ReloadTimeNow;
    }

    void OnDisable()
    {
        // 冷却结束: 各角色的神化技能可以再用
        if (data != null && data.ReloadTimeNow <= 0 && ReloadTimeNow > 0)
        {
            // The shared value drops to this finished cooldown, so the icons are switched back on
            // only once, even if several receivers are disabled.
            ReloadTimeNow = data.ReloadTimeNow;
            SetPCIcons(true);
        }
    }

    public override void GoReceiverStart(string step)
    {
        base.GoReceiverStart(step);
        // step arrives as text and must be a number, or int.Parse throws. Only step 1 marks the
        // transformation.
        if (int.Parse(step) == 1)
            control.isGodStatus = true; // 变身中
    }

    public override void EndReceiverEnd(string step)
    {
        base.EndReceiverEnd(step);
        control.isGodStatus = false;
        // The coroutine runs on the character rather than on this skill's object. It isn't started
        // for a character that is already a god or is dead.
        if (!control.isGod && !control.isDead)
            control.StartCoroutine(GodTime(control));
    }

    private IEnumerator GodTime(CharaControl cha)
    {
        BecomeGod(cha);
        // WaitForSeconds counts scaled time, so changing Time.timeScale stretches or shortens the
        // god time.
        yield return new WaitForSeconds(data.DuringTime);
        EndGod(cha);
    }

    private void BecomeGod(CharaControl cha)
    {
        cha.isGod = true;
        god = cha;

        // 神的技能: 复制预设, 交给这个角色 (骨骼同本技能)
        SkillManager manager = GetComponent<SkillManager>();
        for (int i = 0; i < godSkillPrefabs.Length && i < GodSkills.Length; i++)
        {
            if (godSkillPrefabs[i] == null)
                continue;
            // Each receiver makes its copies once and keeps them inactive. Later transformations
            // reuse them and wire them to the new character and to this object's bone transforms.
            if (godSkillCopies[i] == null)
            {
                godSkillCopies[i] = Instantiate(godSkillPrefabs[i]) as SkillData;
                godSkillCopies[i].gameObject.SetActive(false);
            }
            SkillData skill = godSkillCopies[i];

            SkillReceiverDefault skillReceiver = skill.GetComponent<SkillReceiverDefault>();
            if (skillReceiver != null)
            {
                skillReceiver.SetSkill(cha);
                skillReceiver.control = cha;
                skillReceiver.data = skill;
            }

            SkillManager skillManager = skill.GetComponent<SkillManager>();
            if (skillManager != null && manager != null)
            {
                skillManager.head = manager.head;
                skillManager.leftHand = manager.leftHand;
                skillManager.rightHand = manager.rightHand;
                skillManager.bip01 = manager.bip01;
            }
            GodSkills[i] = skill;
        }

        // All gods share one effect object. It is created from the first receiver that has a
        // prefab, then moved to whichever character transforms.
        if (TransformEffect == null && transformEffect != null)
            TransformEffect = Instantiate(transformEffect) as Transform;
        if (TransformEffect != null)
        {
            TransformEffect.parent = cha.trans;
            TransformEffect.localPosition = Vector3.zero;
            TransformEffect.gameObject.SetActive(true);
        }

        RefreshIcons(cha);
    }

    private void EndGod(CharaControl cha)
    {
        bool wasGod = cha.isGod;
        cha.isGod = false;
        // The god field and the effect are cleared only if they still belong to this character, so
        // a god that has since taken them over keeps them.
        if (god == cha)
            god = null;

        if (TransformEffect != null && TransformEffect.parent == cha.trans)
        {
            TransformEffect.parent = null;
            TransformEffect.gameObject.SetActive(false);
        }

        RefreshIcons(cha);
        if (wasGod)
            EffectManager.Show(EffectManager.Effect_GodEnd, cha.trans);
    }

    // 战斗界面的技能图标跟着神化换
    private static void RefreshIcons(CharaControl cha)
    {
        if (GUINormalIcons.control != null)
        {
            GUINormalIcons.SetIcon();
            GUINormalIcons.SetIcon(GUINormalIcons.isActive);
        }
        if (GUISkill.control != null && GUISkill.Tar == cha)
            GUISkill.control.Action(cha);
    }

    // 神的普通攻击开始: 在神身上放出攻击特效 (一次性的复制品, 播完自行销毁)
    public static void AttackStart(bool isCrit)
    {
        iSCritAtk = isCrit;
        SkillData attack = GodSkills[0];
        // A critical hit uses slot 1 when it is set and falls back to slot 0. Nothing is created
        // when there is no current god.
        if (isCrit && GodSkills[1] != null)
            attack = GodSkills[1];
        if (attack == null || god == null)
            return;

        SkillData copy = Instantiate(attack, god.trans.position, god.trans.rotation) as SkillData;
        copy.gameObject.SetActive(true);
        attackNow = copy.gameObject;
        copy.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
    }

    // 神的普通攻击结束: 收掉这次的攻击特效
    public static void AttackEnd()
    {
        if (attackNow == null)
            return;
        // A clone with a SkillManager ends through Ending. Any other clone is destroyed at once.
        SkillManager manager = attackNow.GetComponent<SkillManager>();
        if (manager != null)
            manager.Ending();
        else
            Destroy(attackNow);
        attackNow = null;
    }

    // 攻击特效的目标: 神的攻击对象与我方各角色 (如祭司之神的治疗)
    public static new void PrePlay()
    {
        if (god == null)
            return;
        // Only the two attack slots get targets; slot 2 keeps its own. Empty party seats give null
        // players.
        for (int i = 0; i < 2; i++)
        {
            if (GodSkills[i] == null)
                continue;
            SkillManager manager = GodSkills[i].GetComponent<SkillManager>();
            if (manager == null)
                continue;
            manager.monster = god.actionTarget != null ? god.actionTarget.gameObject : null;
            manager.player1 = PlayerObject(0);
            manager.player2 = PlayerObject(1);
            manager.player3 = PlayerObject(2);
            manager.player4 = PlayerObject(3);
        }
    }

    private static GameObject PlayerObject(int i)
    {
        if (ChaData.charaControls.Length > i && ChaData.charaControls[i] != null)
            return ChaData.charaControls[i].gameObject;
        return null;
    }

    // 不是神的角色的神化技能图标: active = 可用
    public static void SetPCIcons(bool active)
    {
        foreach (PCControl pc in ChaData.charaControls)
        {
            // Skips empty seats, current gods and characters whose god skill has no
            // SkillReceiverG.
            if (pc == null || pc.isGod || isNewGodSkill(pc))
                continue;
            for (int i = 0; i < pc.Skills.Length; i++)
            {
                if (pc.Skills[i] != null && pc.Skills[i].isGodSkill)
                    GUINormalIcons.SetSkillIcon(pc.ChaID, i, active);
            }
        }
    }

    // 新式神技: 角色的神技不是神化技能 (没有 SkillReceiverG), 自己冷却, 不共用
    public static bool isNewGodSkill(CharaControl cha)
    {
        foreach (SkillData skill in cha.Skills)
        {
            // Only the first god skill in the list decides. A character with no god skill is not
            // new style.
            if (skill != null && skill.isGodSkill)
                return skill.GetComponent<SkillReceiverG>() == null;
        }
        return false;
    }
}
