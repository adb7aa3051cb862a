using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>Skills: casting, the Go/Shot/Hit/End timeline, damage, buffs, heals, god mode and cooldowns.</summary>
public class SkillTests : GameTest
{
    [Fact]
    public void AHeroCastsASkillFromItsButton_TheCooldownStartsAndTheTimelineRunsGoShotHitEndBackToIdle()
    {
        Boot();
        BattleScene.Party(0)[0].ActiveSkills = new[] { 200, -1, -1 };   // Rage Loud
        Start(new[] { Monster(1001, 12f, 1f), Monster(1001, 12f, -1f) },
            Skill("Skill02RageLoud", NoTarget, "01 w0.2 02", "w0.2", "01", "w0.2 01"));
        PCControl knight = ChaData.charaControls[0];
        SkillData skill = knight.Skills[0];
        SkillManager manager = skill.GetComponent<SkillManager>();
        GUISkill buttons = SelectHero(0);

        Tap(buttons, 0);
        // The cooldown is set within the tap itself, before any frame runs.
        Assert.Equal(20f, skill.ReloadTimeNow);
        bool invincible = false;
        // The |= keeps the flag once it is seen, since invincibility only has to hold on some
        // frame while the skill acts.
        List<int> phases = Phases(manager, () => invincible |= knight.isInvincible && knight.GetActionNow() == CharaControl.actionSkill, 120);
        Assert.Equal(new[] { -1, 0, 1, 2, 3, -1 }, phases.ToArray());
        Assert.True(invincible);
        Assert.Equal(CharaControl.actionIdle, knight.GetActionNow());
        Assert.False(knight.isInvincible);
        Assert.Equal(-1, knight.skillReadyNum);
        // The shout reached each monster and turned it on the knight.
        foreach (EnemyControl monster in BattleScene.Monsters())
        {
            Assert.Equal(monster.GAME_MaxHp - 1f, monster.GAME_Hp);
            Assert.Same(knight, monster.actionTarget);
        }
        // The cooldown runs: the skill's icon and button stay grey.
        Assert.InRange(skill.ReloadTimeNow, 18f, 20f);
        Assert.True(skill.gameObject.activeSelf);
        Assert.True(Normal().SkillIconGray1[0].activeSelf);
        Assert.True(buttons.ButtonGray[0].gameObject.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ADamageSkillHitsItsTargetThroughTheReceiverAndAnAreaSkillHitsAndSlowsEachEnemy()
    {
        Boot();
        List<PC> party = BattleScene.Party(0, 3);
        party[0].ActiveSkills = new[] { 2100, -1, -1 };    // Holy Chop; the magician has Blizzard (1100)
        Start(new[] { Monster(1004, 0.4f), Monster(1001, 12f, 2f), Monster(1003, 12f, -2f) },
            Skill("Skill21HolyChop", HitTarget, "01", "01", "", "01"),
            Skill("Skill11Blizzard", NoTarget, "01 02", "w0.1", "01", "01"));
        PCControl knight = ChaData.charaControls[0], magician = ChaData.charaControls[1];
        EnemyControl boss = BattleScene.Monsters().Find(m => m.ID == 1004);
        GUISkill buttons = SelectHero(0);
        Assert.Same(boss, knight.actionTarget);
        // The blizzard's cooldown (25) cut by 3 by the magician's passive 100500, as the hero skill menu shows it.
        Assert.Equal(22f, magician.Skills[0].ReloadTime);

        // The knight's chop: the Hit phase's StepApplyDamage hands the target to the receiver, which hits it
        // with 2.2 x its attack: (2.2 x 43 - 10) = 84.
        Tap(buttons, 0);
        SkillManager chop = knight.Skills[0].GetComponent<SkillManager>();
        // Runs until the knight has left the skill action and can be controlled again.
        List<string> hits = HpChanges(boss, chop, () => knight.GetActionNow() != CharaControl.actionSkill && knight.isControlable, 90);
        Assert.Equal(new[] { "Hit -84" }, hits.ToArray());

        // The magician's blizzard: every monster hit by 1.5 x 45 (67) and slowed to half for 5 s.
        Dictionary<EnemyControl, float> before = new Dictionary<EnemyControl, float>();
        foreach (EnemyControl m in BattleScene.Monsters()) before[m] = m.GAME_Hp;
        Tap(SelectHero(1), 0);
        // The slow is the sign the blizzard has landed, so HP is compared only once every monster
        // shows it.
        Assert.True(UnityHost.RunUntil(() => BattleScene.Monsters().TrueForAll(m => m.GAME_MSpd < 1f), 60));
        float cast = Time.time;
        Assert.Equal(3, before.Count);
        foreach (EnemyControl m in BattleScene.Monsters())
        {
            Assert.Equal(0.5f, m.GAME_MSpd);
            if (m != boss)
                Assert.Equal(67f - m.GAME_Def, before[m] - m.GAME_Hp);
            else                                                  // (the knight's own blows go on meanwhile)
                Assert.True(before[m] - m.GAME_Hp >= 67f - m.GAME_Def);
        }
        Assert.True(UnityHost.RunUntil(() => BattleScene.Monsters().TrueForAll(m => m.GetComponent<ChaStatusModifier>() == null), 180));
        // Checks happen once a frame, so the end of the slow can be seen up to two frames late.
        Assert.InRange(Time.time - cast, 5f, 5f + 2 * UnityHost.FrameTime);
        Assert.All(BattleScene.Monsters(), m => Assert.Equal(1f, m.GAME_MSpd));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ABuffRaisesTheCastersOrTheTeamsStatsForItsTimeThenRestoresThemAndAHealRaisesThePartysHp()
    {
        Boot();
        List<PC> party = BattleScene.Party(0, 9, 2);
        party[1].ActiveSkills = new[] { 1300, 1400, -1 };   // the knight's Shield (100), the priest's Healing Song and Gods Defense
        party[2].ActiveSkills = new[] { 700, -1, -1 };      // the archer's Snipe
        // With the Hit phase not passing on by itself, these skills stay in Hit while their buffs
        // run.
        Action<GameObject, StepManager[]> waits = (p, m) => { NoTarget(p, m); m[2].autoChangeStepManager = false; };
        Start(new[] { Monster(1001, 12f) },
            Skill("Skill01Shield", waits, "01 02", "", "01", "01"),
            Skill("Skill13HealingSong", NoTarget, "01 02", "", "01", "01"),
            Skill("Skill14GodsDefense", waits, "01 02", "", "01", "01"),
            Skill("Skill07Snipe", waits, "01 02", "", "01", "01"));
        PCControl knight = ChaData.charaControls[0], priest = ChaData.charaControls[1], archer = ChaData.charaControls[2];
        SkillManager shield = knight.Skills[0].GetComponent<SkillManager>();
        // With no regeneration, the knight's HP changes only through the blows and heals this test
        // makes.
        knight.GAME_Reg = 0f;

        // The shield: defence x 1.5 and damage reduction + 0.2 for 8 s; the knight is free again at once,
        // the skill waits out its time in its Hit phase.
        Assert.Equal(20f, knight.GAME_Def);
        Tap(SelectHero(0), 0);
        Assert.True(UnityHost.RunUntil(() => knight.GAME_Def != 20f, 60));
        float cast = Time.time;
        // 20 x 1.5 = 30.
        Assert.Equal(30f, knight.GAME_Def);
        Assert.Equal(0.2f, knight.GAME_DR);
        Assert.Equal(CharaControl.actionIdle, knight.GetActionNow());
        Assert.Equal((int)StepManager.SRType.Hit, shield.currentType);
        Assert.True(UnityHost.RunUntil(() => knight.GAME_Def == 20f, 300));
        Assert.InRange(Time.time - cast, 8f, 8f + 2 * UnityHost.FrameTime);
        Assert.Equal(0f, knight.GAME_DR);
        Assert.Empty(knight.GetComponents<ChaStatusModifier>());
        // Once the buff is over, the timeline leaves Hit within a few frames.
        Assert.True(UnityHost.RunUntil(() => shield.currentType < 0, 10));

        // The song: each hero hurt gets back 2 x the priest's (negative) attack, 14 x 2.
        knight.GAME_Hp = 100f;
        Tap(SelectHero(1), 0);
        SkillManager song = priest.Skills[0].GetComponent<SkillManager>();
        List<string> heals = HpChanges(knight, song, () => priest.Skills[0].ReloadTimeNow > 0 && priest.GetActionNow() != CharaControl.actionSkill && priest.isControlable, 90);
        Assert.Contains("Hit 28", heals);
        Assert.Equal(priest.GAME_MaxHp, priest.GAME_Hp);

        // Gods Defense: each hero's damage reduction + 0.5; a 50 blow on the knight (defence 20) takes 15.
        Tap(SelectHero(1), 1);
        Assert.True(UnityHost.RunUntil(() => knight.GAME_DR > 0f, 60));
        Assert.All(ChaData.charaControls, c => Assert.Equal(0.5f, c.GAME_DR));
        float hp = knight.GAME_Hp;
        knight.Hit(BattleScene.Monsters()[0], 50f);
        // The 50 blow less the defence of 20 is 30, halved by the 0.5 reduction to 15.
        Assert.Equal(hp - 15f, knight.GAME_Hp);

        // Snipe: the archer's own attack and range x 1.5 for 8 s.
        float attack = archer.GAME_Atk, range = archer.GAME_ARange;
        Tap(SelectHero(2), 0);
        Assert.True(UnityHost.RunUntil(() => archer.GAME_Atk != attack, 60));
        Assert.Equal(1.5f * attack, archer.GAME_Atk);
        Assert.Equal(1.5f * range, archer.GAME_ARange);
        // Part of the 8 s has already passed by this check. The Snipe buff is the modifier whose
        // ATKP is not 1.
        Assert.InRange(Array.Find(archer.GetComponents<ChaStatusModifier>(), m => m.ATKP != 1f).DuringTime, 7.5f, 8f);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AGodModeSkillMakesItsCasterAGodForItsTimeAndThePartySharesItsCooldown()
    {
        Boot();
        // Reload 8 s, god time 3 s, no attack share.
        TableSkill(9000, "GodChange", 8f, 3f, 0f);
        List<PC> party = BattleScene.Party(0, 1);
        party[0].ActiveSkills = new[] { 9000, -1, -1 };
        party[1].ActiveSkills = new[] { 9000, -1, -1 };
        Start(new[] { Monster(1001, 12f) }, Skill("GodChange", GodChange, "01 02", "", "", "01"));
        PCControl knight = ChaData.charaControls[0], thief = ChaData.charaControls[1];

        // The knight turns god: the one cooldown starts, and the thief's god-mode skill greys out.
        Tap(SelectHero(0), 0);
        Assert.Equal(8f, knight.Skills[0].ReloadTimeNow);
        Assert.True(UnityHost.RunUntil(() => knight.isGodStatus, 60));
        // SkillReceiverG holds one cooldown for every god-mode skill. It is already slightly below
        // 8 because frames have run.
        Assert.InRange(SkillReceiverG.ReloadTimeNow, 7.5f, 8f);
        Assert.True(Normal().SkillIconGray2[0].activeSelf);
        GUISkill buttons = SelectHero(1);
        Assert.True(buttons.ButtonGray[0].gameObject.activeSelf);
        Tap(buttons, 0);
        // Still -1: the greyed tap never started the thief's cooldown.
        Assert.Equal(-1f, thief.Skills[0].ReloadTimeNow);

        // At the end of its timeline the knight is a god for 3 s: its only skill is the god's, which it casts.
        Assert.True(UnityHost.RunUntil(() => knight.isGod, 60));
        float god = Time.time;
        Assert.False(knight.isGodStatus);
        SkillData godSkill = SkillReceiverG.GodSkills[2];
        Assert.Equal("GodSkill(Clone)", godSkill.name);
        Assert.Same(knight, godSkill.GetComponent<SkillReceiverT>().control);
        buttons = SelectHero(0);
        Assert.True(buttons.Button[0].gameObject.activeSelf);
        Assert.False(buttons.Button[1].gameObject.activeSelf);
        Tap(buttons, 0);
        Assert.Equal(godSkill.ReloadTime, godSkill.ReloadTimeNow);
        Assert.True(Normal().SkillIconGray1[0].activeSelf);
        Assert.True(UnityHost.RunUntil(() => godSkill.GetComponent<SkillManager>().currentType == 0, 60));
        Assert.Equal(knight.trans.position, godSkill.transform.position);
        Assert.True(UnityHost.RunUntil(() => knight.GetActionNow() != CharaControl.actionSkill, 30));
        // One more frame for the button to turn grey after the skill action ends.
        UnityHost.Frame();
        Assert.True(buttons.ButtonGray[0].gameObject.activeSelf);
        Assert.True(UnityHost.RunUntil(() => !knight.isGod, 120));
        // The god time is the table's duringTime of 3 s.
        Assert.InRange(Time.time - god, 3f, 3f + 2 * UnityHost.FrameTime);

        // The cooldown over, the thief's god-mode skill is free again and can be cast.
        Assert.True(UnityHost.RunUntil(() => !knight.Skills[0].gameObject.activeSelf, 240));
        Assert.True(SkillReceiverG.ReloadTimeNow <= 0f);
        Assert.False(Normal().SkillIconGray2[0].activeSelf);
        buttons = SelectHero(1);
        Assert.False(buttons.ButtonGray[0].gameObject.activeSelf);
        Tap(buttons, 0);
        Assert.Equal(8f, thief.Skills[0].ReloadTimeNow);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheCooldownCountsDownOnlyWhileTheStagePlaysAndThenTheSkillCanBeCastAgain()
    {
        Boot();
        // Changes the table entry of 200 itself, giving it a 4 s cooldown.
        ActiveSkillTable.get_ActiveSkill(200).reloadTime = 4f;
        BattleScene.Party(0)[0].ActiveSkills = new[] { 200, -1, -1 };
        Start(new[] { new BattleScene.Area(Monster(1001, 12f)), new BattleScene.Area(Monster(1001, 12f)) },
            Skill("Skill02RageLoud", NoTarget, "01", "", "01", "01"));
        PCControl knight = ChaData.charaControls[0];
        SkillData skill = knight.Skills[0];
        GUISkill buttons = SelectHero(0);
        Tap(buttons, 0);
        Assert.True(UnityHost.RunUntil(() => skill.ReloadTimeNow < 4f, 60));
        Run(0.5f);
        Assert.True(buttons.ButtonGray[0].gameObject.activeSelf);
        Tap(buttons, 0);                                  // greyed: nothing happens
        // That is 4 less the 0.5 s run and the frames before it.
        Assert.InRange(skill.ReloadTimeNow, 3f, 3.5f);

        // The area cleared, the party goes on to the next: the cooldown waits meanwhile.
        EnemyControl monster = BattleScene.Monsters()[0];
        // The 99999 blow kills the only monster and clears the area.
        monster.Hit(knight, 99999f, 0f, Vector3.zero, false, 2f);
        Assert.True(UnityHost.RunUntil(() => !StateControl.isPlaying, 60));
        float left = skill.ReloadTimeNow;
        Assert.True(UnityHost.RunUntil(() => StateControl.isPlaying, 150));
        Assert.Equal(1, StateControl.AreaNow);
        // Equal means no cooldown was spent between the areas.
        Assert.Equal(left, skill.ReloadTimeNow);

        // It runs out in the next area: the skill is free again, and cast again.
        Assert.True(UnityHost.RunUntil(() => !skill.gameObject.activeSelf, 150));
        Assert.True(skill.ReloadTimeNow <= 0f);
        Assert.False(Normal().SkillIconGray1[0].activeSelf);
        buttons = SelectHero(0);
        Assert.False(buttons.ButtonGray[0].gameObject.activeSelf);
        Tap(buttons, 0);
        // Cast again, so the cooldown is back at the full 4.
        Assert.Equal(4f, skill.ReloadTimeNow);
        Assert.True(UnityHost.RunUntil(() => skill.GetComponent<SkillManager>().currentType == 0, 60));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ACasterWhoFallsMidSkillLosesItsBuffAndItsTimelineStopsWithItsLooseEffectBackInPlace()
    {
        Boot();
        BattleScene.Party(0, 9);
        Start(new[] { Monster(1001, 12f) }, Skill("Skill01Shield", (p, m) =>
        {
            NoTarget(p, m);
            m[2].autoChangeStepManager = false;
            // DeparentOnStart takes the aura off the skill when it starts. Its local offset is one
            // up.
            Part("Aura", p.transform).AddComponent<DeparentOnStart>().transform.localPosition = Vector3.up;
        }, "01 02", "", "01", "01"));
        PCControl knight = ChaData.charaControls[0];
        SkillData skill = knight.Skills[0];
        SkillManager shield = skill.GetComponent<SkillManager>();
        Transform aura = skill.transform.Find("Aura");

        // Cast: the aura leaves the skill (it stays where it was put while the knight moves).
        Tap(SelectHero(0), 0);
        Assert.True(UnityHost.RunUntil(() => knight.GAME_Def == 30f, 60));
        Assert.Null(aura.parent);
        knight.trans.position += Vector3.right;
        // The aura kept its spot at x = -1 although the knight moved right by 1.
        Assert.Equal(new Vector3(-1f, 1f, 0f), aura.position);

        // The knight falls: its buff ends at once, its skill stops and takes its aura back.
        knight.Hit(BattleScene.Monsters()[0], 99999f, 0f, Vector3.zero, false, 2f);
        Assert.True(knight.isDead);
        Assert.Equal(20f, knight.GAME_Def);
        Assert.Equal(0f, knight.GAME_DR);
        Run(0.5f);
        Assert.Empty(knight.GetComponents<ChaStatusModifier>());
        Assert.Equal(-1, shield.currentType);
        Assert.False(skill.gameObject.activeSelf);
        Assert.Same(skill.transform, aura.parent);
        Assert.Equal(Vector3.up, aura.localPosition);
        // Back under the skill and one up from it, now at x = 0 after the knight's move.
        Assert.Equal(new Vector3(0f, 1f, 0f), aura.position);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void WhenTheGodModeCasterFallsAnotherHerosGodModeSkillCarriesOnTheSharedCooldown()
    {
        Boot();
        // Reload 6 s, god time 1 s, no attack share.
        TableSkill(9000, "GodChange", 6f, 1f, 0f);
        List<PC> party = BattleScene.Party(0, 1);
        party[0].ActiveSkills = new[] { 9000, -1, -1 };
        party[1].ActiveSkills = new[] { 9000, -1, -1 };
        Start(new[] { Monster(1001, 12f) }, Skill("GodChange", GodChange, "01", "", "", "01"));
        PCControl knight = ChaData.charaControls[0], thief = ChaData.charaControls[1];
        SkillData thiefs = thief.Skills[0];
        Tap(SelectHero(0), 0);
        Assert.True(UnityHost.RunUntil(() => knight.isGod, 60));

        // The knight falls and the player lets it go: the thief's skill takes over the cooldown where it was.
        knight.Hit(BattleScene.Monsters()[0], 99999f, 0f, Vector3.zero, false, 2f);
        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_HeroRevive), 90));
        float left = SkillReceiverG.ReloadTimeNow;
        Assert.InRange(left, 5f, 6f);      // held since the fallen knight's skill was put away
        ((GUIHeroRevive)BattleScene.Window(GUICamera.STATE_HeroRevive)).buttonCancel.OnButtonRelease();
        Assert.Same(thief, Assert.Single(ChaData.charaControls));
        Assert.True(thiefs.gameObject.activeSelf);
        Assert.Equal(left, thiefs.ReloadTimeNow);
        GUISkill buttons = SelectHero(0);
        Assert.True(buttons.ButtonGray[0].gameObject.activeSelf);
        // Two frames' leeway for the frames that pass during these checks.
        Assert.InRange(SkillReceiverG.ReloadTimeNow, left - 2 * UnityHost.FrameTime, left);

        // It runs out on the thief's skill: the god-mode skill is free again, and the thief casts it.
        Assert.True(UnityHost.RunUntil(() => !thiefs.gameObject.activeSelf, 180));
        Assert.True(SkillReceiverG.ReloadTimeNow <= 0f);
        Assert.False(Normal().SkillIconGray1[0].activeSelf);
        // One more frame for the button to lose its grey.
        UnityHost.Frame();
        Assert.False(buttons.ButtonGray[0].gameObject.activeSelf);
        Tap(buttons, 0);
        Assert.True(UnityHost.RunUntil(() => thief.isGod, 60));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AGodsBlowReleasesItsAttackEffectWhichHitsTheOtherEnemiesItTouchesAndIsGoneAfterTheBlow()
    {
        Boot();
        TableSkill(9000, "GodChange", 30f, 10f, 0f);
        BattleScene.Party(0)[0].ActiveSkills = new[] { 9000, -1, -1 };
        // The target stands at x 0.4, the near monster at (0.6, 0, 0.6), and the far one at x 12.
        Start(new[] { Monster(1004, 0.4f), Monster(1004, 0.6f, 0.6f), Monster(1004, 12f) },
            Skill("GodChange", GodChange, "01", "", "", "01"));
        PCControl knight = ChaData.charaControls[0];
        List<EnemyControl> monsters = BattleScene.Monsters();
        EnemyControl target = monsters.Find(m => m.trans.position.x < 0.5f), near = monsters.Find(m => m.trans.position.z > 0f),
            far = monsters.Find(m => m.trans.position.x > 10f);
        Tap(SelectHero(0), 0);
        Assert.True(UnityHost.RunUntil(() => knight.isGod, 60));
        // With no crits, each hit is exactly attack less defence.
        knight.GAME_Crit = 0f;
        float targetHp = target.GAME_Hp, nearHp = near.GAME_Hp;
        knight.ActionAttack(target);

        // The blow: its effect (a copy of GodSkills[0]) at the god; its trigger touches the target and another monster.
        GameObject effect = null;
        // Two "(Clone)"s because the effect is copied from GodSkills[0], which is itself a clone
        // of the prefab.
        Assert.True(UnityHost.RunUntil(() => (effect = GameObject.Find("GodAttack(Clone)(Clone)")) != null, 90));
        Assert.Equal(knight.trans.position, effect.transform.position);

        // The blow lands on its target (once: the trigger leaves the blow's own target), the trigger hits the other, and the effect goes.
        Assert.True(UnityHost.RunUntil(() => effect == null, 10));
        // The near monster is hit once by the trigger, for attack less defence.
        Assert.Equal(nearHp - (knight.GAME_Atk - near.GAME_Def), near.GAME_Hp);
        Assert.Equal(far.GAME_MaxHp, far.GAME_Hp);
        // The target is hit once, by the blow alone.
        Assert.Equal(targetHp - (knight.GAME_Atk - target.GAME_Def), target.GAME_Hp);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ADashRunsTheCasterToItsTargetAtTheSkillsSpeedStrikesItAndGivesTheCasterItsSpeedBack()
    {
        Boot();
        BattleScene.Party(1)[0].ActiveSkills = new[] { 400, -1, -1 };
        Start(new[] { Monster(1004, 6f) },
            Skill("Skill04DashBlade", (p, m) => m[1].autoChangeStepManager = m[2].autoChangeStepManager = false, "01", "01 02", "01", "01"));
        PCControl thief = ChaData.charaControls[0];
        SkillData dash = thief.Skills[0];
        SkillReceiver receiver = dash.GetComponent<SkillReceiver>();
        SkillManager manager = dash.GetComponent<SkillManager>();
        EnemyControl boss = BattleScene.Monsters()[0];
        thief.GAME_Crit = 0f;
        float walk = thief.GAME_MSpd;
        GUISkill buttons = SelectHero(0);
        // The thief is set on the boss first so the dash has a target.
        thief.ActionAttack(boss);
        Tap(buttons, 0);

        // Its Shot phase runs it at 250 / 80 a second, out of reach of touches, until the boss is in reach.
        Assert.True(UnityHost.RunUntil(() => receiver.State_Now == SkillReceiver.State_Shot, 60));
        // 250 / 80 is 3.125 a second, compared to 4 places.
        Assert.Equal(250f / 80f, thief.GAME_MSpd, 4);
        Assert.False(thief.fingerCollider[0].activeSelf);
        float x = thief.trans.position.x;
        UnityHost.Frame();
        // One frame's move is the speed times the frame time.
        Assert.Equal(thief.GAME_MSpd * UnityHost.FrameTime, thief.trans.position.x - x, 3);
        List<string> hits = HpChanges(boss, manager, () => manager.currentType < 0, 120);

        // In reach: the Hit phase strikes it with 2 x the attack (2 x 39 - 10), then the thief is itself again.
        Assert.True(thief.CheckAtkRange());
        // 2 x 39 - 10 = 68.
        Assert.Equal("Hit -68", hits[0]);
        Assert.Equal(walk, thief.GAME_MSpd, 4);
        Assert.True(thief.fingerCollider[0].activeSelf);
        Assert.False(thief.isInvincible);
        Assert.Equal(CharaControl.actionAttack, thief.GetActionNow());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void CrossPunishsFieldHitsEachMonsterInItOncePerPulseThreePulsesASecondApart()
    {
        Boot();
        // Reload 20 s, no god time, 1.5 x the attack.
        TableSkill(3700, "Skill37CrossPunish", 20f, 0f, 1.5f);
        BattleScene.Party(0)[0].ActiveSkills = new[] { 3700, -1, -1 };
        Start(new[] { Monster(1004, 3f, 1f), Monster(1004, 3f, -1f) }, Skill("Skill37CrossPunish", (prefab, phases) =>
        {
            NoTarget(prefab, phases);
            GameObject field = Part("Field", prefab.transform);
            field.layer = BattleScene.HeroHitLayer;
            field.AddComponent<BoxCollider>().isTrigger = true;
            StepCrossPunishDamage damage = Part("Damage", phases[2].transform).AddComponent<StepCrossPunishDamage>();
            damage.dealer = prefab;
            damage.hitter = new[] { field.AddComponent<CrossPunishDamageTriggerHitter>() };
        }, "01", "01", "", "01"));
        PCControl knight = ChaData.charaControls[0];
        SkillManager manager = knight.Skills[0].GetComponent<SkillManager>();
        List<EnemyControl> monsters = BattleScene.Monsters();
        EnemyControl inside = monsters[0], outside = monsters[1];
        Tap(SelectHero(0), 0);

        // The field is where the monster inside stands.
        Assert.True(UnityHost.RunUntil(() => manager.currentType == (int)StepManager.SRType.Hit, 60));
        Collider field = knight.Skills[0].transform.Find("Field").GetComponent<Collider>();
        List<float> pulses = new List<float>();
        float hp = inside.GAME_Hp;
        Assert.True(UnityHost.RunUntil(() =>
        {
            // The field is moved onto the inside monster every frame, so only that one is ever in
            // it.
            field.transform.position = inside.trans.position + Vector3.up;
            if (inside.GAME_Hp < hp)
            {
                Assert.Equal(64f - inside.GAME_Def, hp - inside.GAME_Hp);    // 1.5 x 43, once
                pulses.Add(Time.time);
            }
            hp = inside.GAME_Hp;
            return manager.currentType < 0;
        }, 120));
        Assert.Equal(3, pulses.Count);
        for (int i = 1; i < pulses.Count; i++)
            Assert.InRange(pulses[i] - pulses[i - 1], 1f, 1f + 3 * UnityHost.FrameTime);
        Assert.Equal(outside.GAME_MaxHp, outside.GAME_Hp);
        // The field's collider ends up switched off.
        Assert.False(field.enabled);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ASkillThatNeedsATargetWaitsForOneAndAnotherChosenMeanwhileTakesItsPlaceAndGivesBackItsCooldown()
    {
        Boot();
        BattleScene.Party(0)[0].ActiveSkills = new[] { 2100, 200, -1 };
        Start(new[] { Monster(1004, 12f) },
            Skill("Skill21HolyChop", HitTarget, "01", "01", "", "01"),
            Skill("Skill02RageLoud", "01", "", "01", "01"));
        PCControl knight = ChaData.charaControls[0];
        EnemyControl boss = BattleScene.Monsters()[0];
        GUISkill buttons = SelectHero(0);

        // No target: the chop is held, its cooldown taken, a mark over the knight asks for a target.
        Tap(buttons, 0);
        // A whole second passes with no target, and the chop must stay held throughout.
        Run(1f);
        Assert.Equal(0, knight.skillReadyNum);
        // Its full 12 s cooldown is taken although it has not been cast.
        Assert.Equal(12f, knight.Skills[0].ReloadTimeNow);
        Assert.False(knight.Skills[0].gameObject.activeSelf);
        Assert.Equal(CharaControl.actionIdle, knight.GetActionNow());
        Assert.NotNull(knight.trans.Find("Effect15(Clone)"));
        Assert.True(buttons.ButtonGray[0].gameObject.activeSelf);

        // The shout chosen instead: the chop's cooldown is given back, the shout waits in its place.
        Tap(buttons, 1);
        Run(1f);
        Assert.Equal(1, knight.skillReadyNum);
        // -1 means the chop's cooldown was given back.
        Assert.Equal(-1f, knight.Skills[0].ReloadTimeNow);
        Assert.Equal(20f, knight.Skills[1].ReloadTimeNow);
        Assert.False(buttons.ButtonGray[0].gameObject.activeSelf);

        // A target picked (dragged onto the boss): the shout goes off on it, the mark goes.
        knight.ActionAttack(boss);
        Assert.Equal(CharaControl.actionSkill, knight.GetActionNow());
        Assert.True(knight.Skills[1].gameObject.activeSelf);
        Assert.False(knight.Skills[0].gameObject.activeSelf);
        Assert.Same(boss.gameObject, knight.Skills[1].GetComponent<SkillManager>().monster);
        UnityHost.Frame();
        Assert.Null(knight.trans.Find("Effect15(Clone)"));
        Assert.True(UnityHost.RunUntil(() => knight.GetActionNow() == CharaControl.actionAttack, 60));
        Assert.Same(knight, boss.actionTarget);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AThrownBoltArcsOntoTheTargetInItsTimeAndTheGenericReceiverHitsItWithTheSkillsShareOfTheAttack()
    {
        Boot();
        TableSkill(8500, "Skill85", 10f, 0f, 3f);                 // Skill85RE: the generic receiver, SkillReceiverT
        BattleScene.Party(2)[0].ActiveSkills = new[] { 8500, -1, -1 };
        Start(new[] { Monster(1004, 4f) }, Skill("Skill85", (prefab, phases) =>
        {
            // Shot: a bolt made at the archer flies to the skill's target in 0.5 s, 1 high at mid-way; Hit: the damage.
            Step[] bolt = BoltAtTarget(prefab, phases[1], "Bolt");
            StepMoveObjectTo fly = Part("Fly", phases[1].transform).AddComponent<StepMoveObjectTo>();
            fly.stepTo_moveObject = bolt[0];
            fly.stepTo_targetObject = bolt[1];
            // A time of 0.5 with speed 0: the bolt is moved by time, not by speed.
            fly.time = 0.5f;
            fly.speed = 0f;
            // The height is 0 at both ends and 1 half-way.
            fly.yCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            AddStep(phases[1], "w0.5");
            HitTarget(prefab, phases);
        }, "01", "", "", "01"));
        PCControl archer = ChaData.charaControls[0];
        EnemyControl boss = BattleScene.Monsters()[0];
        SkillManager manager = archer.Skills[0].GetComponent<SkillManager>();
        GUISkill buttons = SelectHero(0);
        archer.ActionAttack(boss);
        Tap(buttons, 0);

        // Thrown from the archer at where the boss stands, at 2 of the way a second (0.5 s), over the arc.
        Transform flying = null;
        Assert.True(UnityHost.RunUntil(() => (flying = Find("Bolt(Clone)")) != null && flying.GetComponent<MoveObjectTo>() != null, 60));
        Vector3 to = boss.trans.position;
        Assert.Equal(archer.trans.position, flying.position);
        Assert.Equal(to, flying.GetComponent<MoveObjectTo>().to);
        UnityHost.RunFrames(4);
        // Four frames at 2 of the way a second.
        float progress = 4 * 2f * UnityHost.FrameTime;
        Assert.Equal(Mathf.Lerp(archer.trans.position.x, to.x, progress), flying.position.x, 3);
        Assert.Equal(2f * progress, flying.position.y, 3);
        List<string> hits = HpChanges(boss, manager, () => manager.currentType < 0, 60);
        // Landed in its time, where the boss stood; removed its mover. The hit: 3 x 44 - 10.
        Assert.Equal(to, flying.position);
        Assert.Null(flying.GetComponent<MoveObjectTo>());
        Assert.Contains("Hit -122", hits);
        Assert.False(archer.isInvincible);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void APhaseSentBackByStepChangeRepeatsUpToItsLimitThenTheSkillGoesOn()
    {
        Boot();
        BattleScene.Party(3)[0].ActiveSkills = new[] { 1000, -1, -1 };     // Meteor Rain: 2 x the attack on every monster
        Start(new[] { Monster(1004, 12f, 1f), Monster(1004, 12f, -1f) }, Skill("Skill10MeteorRain", (prefab, phases) =>
        {
            NoTarget(prefab, phases);
            AddStep(phases[2], "w0.3");
            StepChange again = Part("Again", phases[2].transform).AddComponent<StepChange>();
            again.skillManager = prefab.GetComponent<SkillManager>();
            again.stepManagerType = StepChange.StepMType.Hit;
            // Each Hit pass waits 0.3 s, then StepChange sends the skill back to Hit. With the
            // limit of 3 there are three rains in all.
            again.selfChangeLimit = 3;
        }, "01 02", "w0.1", "01", "01"));
        PCControl magician = ChaData.charaControls[0];
        SkillManager manager = magician.Skills[0].GetComponent<SkillManager>();
        List<EnemyControl> monsters = BattleScene.Monsters();
        Tap(SelectHero(0), 0);

        List<float> times = new List<float>();
        float hp = monsters[0].GAME_Hp;
        List<int> phases = Phases(manager, () =>
        {
            if (monsters[0].GAME_Hp < hp) times.Add(Time.time);
            hp = monsters[0].GAME_Hp;
        }, 150);
        // Three rains 0.3 s apart on each monster (2 x 45 - 10 each), then the End phase.
        Assert.Equal(new[] { -1, 0, 1, 2, 3, -1 }, phases.ToArray());
        Assert.Equal(3, times.Count);
        for (int i = 1; i < times.Count; i++)
            Assert.InRange(times[i] - times[i - 1], 0.3f, 0.3f + 3 * UnityHost.FrameTime);
        foreach (EnemyControl m in monsters)
            Assert.Equal(m.GAME_MaxHp - 3 * 80f, m.GAME_Hp);
        Assert.Equal(CharaControl.actionIdle, magician.GetActionNow());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ADarkerPhaseDimsTheStagesLightForItsTimeAndACameraShakeStepShakesTheViewAndSetsItBack()
    {
        Boot();
        TableSkill(8500, "Skill85", 10f, 0f, 1f);
        BattleScene.Party(0)[0].ActiveSkills = new[] { 8500, -1, -1 };
        Start(new[] { Monster(1001, 12f) }, Skill("Skill85", (prefab, phases) =>
        {
            NoTarget(prefab, phases);
            // The Go phase dims the stage's light.
            phases[0].darkerAmbient = true;
            Part("Shake", phases[2].transform).AddComponent<StepCameraShake>();
        }, "01", "w0.1", "w0.1", "01"));
        // White, so any dimming shows up as a change.
        RenderSettings.ambientLight = Color.white;                    // the stage's light
        Transform view = Camera.main.transform;
        Vector3 still = view.localPosition;
        Tap(SelectHero(0), 0);

        // Down to 0.3 grey in a fifth of a second, while the Hit phase shakes the view for half a second.
        Assert.True(UnityHost.RunUntil(() => RenderSettings.ambientLight != Color.white, 60));
        float dimmed = Time.time;
        bool shaken = false;
        // The shaken flag latches once the view moves. The wait ends when the shake component is
        // gone from both the view and the step.
        Assert.True(UnityHost.RunUntil(() => (shaken |= view.localPosition != still) && view.GetComponentInChildren<CameraShakeAnimate>() == null
            && Find("Shake").GetComponent<CameraShakeAnimate>() == null, 60));
        Assert.Equal(still, view.localPosition);
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1f), RenderSettings.ambientLight);

        // Held 5 s, then back to full light within a fifth of a second, and the dimmer goes.
        Assert.True(UnityHost.RunUntil(() => RenderSettings.ambientLight == Color.white, 200));
        // The 5 s hold plus up to 0.2 s to come back to full light.
        Assert.InRange(Time.time - dimmed, 5f, 5.2f + 2 * UnityHost.FrameTime);
        UnityHost.Frame();
        Assert.Null(Find("DarkerAmbientAnimate"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AHeroWhoseFirstSkillSlotWasEmptiedCastsItsOtherSkillFromTheFirstButton()
    {
        Boot();
        BattleScene.Party(0)[0].ActiveSkills = new[] { -1, 200, -1 };      // slot 0 emptied in the skill menu
        Start(new[] { Monster(1001, 12f) }, Skill("Skill02RageLoud", NoTarget, "01", "", "01", "01"));
        PCControl knight = ChaData.charaControls[0];
        Assert.Equal("Skill02RageLoud", knight.Skills[0].name);
        // The skills are packed: slot 1's skill sits at 0, and slot 1 is empty.
        Assert.Null(knight.Skills[1]);
        GUISkill buttons = SelectHero(0);
        Assert.True(buttons.Button[0].gameObject.activeSelf);
        Assert.False(buttons.Button[1].gameObject.activeSelf);
        Tap(buttons, 0);
        Assert.True(UnityHost.RunUntil(() => knight.Skills[0].GetComponent<SkillManager>().currentType == 0, 60));
        Run(0.5f);
        Assert.True(buttons.ButtonGray[0].gameObject.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheSkillTheaterPlaysASkillOnFreshActorsWithoutItsReceiverAndClearsThemAway()
    {
        // The theater scene: a skill prefab (with its receiver, as in battle) and the actors' prefabs.
        TestSkillTheater theater = NewObject<TestSkillTheater>("Theater");
        GameObject prefab = UnityHost.NewPrefab("Skill85");
        prefab.AddComponent<SkillData>();
        prefab.AddComponent<Skill85RE>();
        prefab.AddComponent<SkillManager>();
        theater.prefabs = new[] { prefab.AddComponent<SkillTheater>() };
        Skill("Skill85", "01", "w0.2", "01", "01")(prefab);
        theater.psTest = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            theater.psTest[i] = UnityHost.NewPrefab("Hero" + i).transform;
            theater.psTest[i].position = new Vector3(-i, 0f, 0f);
            GoodGuyBodyLocation body = Part("Model", theater.psTest[i]).AddComponent<GoodGuyBodyLocation>();
            body.head = Part("Head", body.transform).transform;
        }
        theater.msTest = new[] { UnityHost.NewPrefab("Monster").transform };
        theater.msTest[0].position = new Vector3(4f, 0f, 0f);
        UnityHost.Frame();

        // "2": the skill on two heroes and the monster.
        UnityHost.ClickButton("2");
        UnityHost.Frame();
        SkillManager show = Find("Skill85(Clone)").GetComponent<SkillManager>();
        Transform[] actors = { Find("Hero0(Clone)"), Find("Hero1(Clone)"), Find("Monster(Clone)") };
        Assert.Null(Find("Hero2(Clone)"));
        // The theater plays the skill at the origin.
        Assert.Equal(Vector3.zero, show.transform.position);
        Assert.Same(actors[0].gameObject, show.player1);
        Assert.Same(actors[1].gameObject, show.player2);
        Assert.Null(show.player3);
        Assert.Same(actors[2].gameObject, show.monster);
        Assert.Equal(new[] { actors[2].gameObject }, show.monsters);
        Assert.Same(actors[0].Find("Model/Head").gameObject, show.head);
        Assert.Equal(0, show.currentType);

        // It plays to its end, its steps never calling the receiver (it has no character), then all goes.
        Assert.True(UnityHost.RunUntil(() => show == null, 60));
        Assert.All(actors, a => Assert.True(a == null));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AHomingShotTurnsAfterItsTargetUntilItIsPastItAndATimedShotReachesTheTargetsSpotInItsTime()
    {
        Transform hero = UnityHost.NewPrefab("Hero").transform, monster = UnityHost.NewPrefab("Monster").transform;
        monster.position = new Vector3(4f, 0f, 0f);
        // Homing has no time and a speed of 3; Timed has 0.5 s and no speed.
        SkillTheater homing = Shot("Homing", 0f, 3f), timed = Shot("Timed", 0.5f, 0f);

        // At 3 a second, after the monster as it steps aside; once it is behind, straight on.
        SkillTheater.Set(homing, new[] { UnityEngine.Object.Instantiate(hero) }, new[] { monster = UnityEngine.Object.Instantiate(monster) });
        Transform bolt = null;
        Assert.True(UnityHost.RunUntil(() => (bolt = Find("HomingBolt(Clone)")) != null && bolt.GetComponent<MoveObject>() != null, 30));
        UnityHost.Frame();
        // After one frame the bolt is 3 x the frame time along x.
        Assert.Equal(new Vector3(3f * UnityHost.FrameTime, 0f, 0f), bolt.position);
        monster.position = new Vector3(4f, 0f, 2f);
        Vector3 at = bolt.position;
        UnityHost.Frame();
        Vector3 way = (bolt.position - at).normalized;
        // The bolt turned toward the monster from where it stood.
        Assert.Equal(0f, ((monster.position - at).normalized - way).magnitude, 4);
        Assert.Equal(0f, (bolt.rotation * Vector3.forward - way).magnitude, 4);
        monster.position = new Vector3(-4f, 0f, 0f);
        at = bolt.position;
        UnityHost.RunFrames(3);
        // With the monster behind it, the bolt drops its target.
        Assert.Null(bolt.GetComponent<MoveObject>().target);
        // Then it flies straight on at 3 a second for the three frames.
        Assert.Equal(0f, (at + way * 3f * 3 * UnityHost.FrameTime - bolt.position).magnitude, 4);

        // In 0.5 s, to where the monster stood, whichever way it goes meanwhile.
        SkillTheater.Set(timed, new[] { UnityEngine.Object.Instantiate(hero) }, new[] { monster = UnityEngine.Object.Instantiate(monster) });
        // The spot is kept before the monster moves.
        Vector3 spot = monster.position;
        Assert.True(UnityHost.RunUntil(() => (bolt = Find("TimedBolt(Clone)")) != null && bolt.GetComponent<MoveObject>() != null, 30));
        float thrown = Time.time;
        monster.position += Vector3.forward;
        Assert.True(UnityHost.RunUntil(() => (bolt.position - spot).magnitude < 0.01f, 30));
        // Arrives within a frame of 0.5 s.
        Assert.InRange(Time.time - thrown, 0.5f - UnityHost.FrameTime, 0.5f + UnityHost.FrameTime);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AVertexColourStepFadesTheSkillsMeshToItsColourOnItsOwnCopyOfTheMesh()
    {
        Mesh shared = new Mesh { vertices = new Vector3[4] };
        SkinnedMeshRenderer other = NewObject<SkinnedMeshRenderer>("Other");
        other.sharedMesh = shared;
        GameObject prefab = UnityHost.NewPrefab("Glow");
        prefab.AddComponent<SkillManager>();
        GameObject blade = Part("Blade", prefab.transform);
        blade.AddComponent<SkinnedMeshRenderer>().sharedMesh = shared;
        blade.AddComponent<SkinnedMeshVertexColor>();
        Skill("Glow", (p, phases) =>
        {
            StepSkinnedMeshVertexColor fade = Part("Fade", phases[0].transform).AddComponent<StepSkinnedMeshVertexColor>();
            fade.skinnedMeshVertexColor = blade.GetComponent<SkinnedMeshVertexColor>();
            fade.fadeTo = Color.red;
            fade.speed = 2f;
        }, "", "w1")(prefab);

        SkillTheater.Set(prefab.AddComponent<SkillTheater>(), new Transform[0], new Transform[0]);
        Mesh own = Find("Glow(Clone)/Blade").GetComponent<SkinnedMeshRenderer>().sharedMesh;
        // SkillTheater.Set gives the blade its own copy of the mesh.
        Assert.NotSame(shared, own);
        UnityHost.Frame();
        Assert.Equal(new[] { Color.white, Color.white, Color.white, Color.white }, own.colors);
        // Half-way after a quarter of a second, red after half a second; the mesh it was copied from untouched.
        Assert.True(UnityHost.RunUntil(() => own.colors[0] != Color.white, 10));
        // The first change is seen one frame in, so the fade began a frame earlier.
        float from = Time.time - UnityHost.FrameTime;
        Assert.True(UnityHost.RunUntil(() => Time.time - from >= 0.25f, 10));
        // Green goes from 1 to 0 on the way to red at speed 2, so it reads 0.5 at a quarter
        // second.
        Assert.Equal(0.5f, own.colors[3].g, 1);
        Assert.True(UnityHost.RunUntil(() => own.colors[3] == Color.red, 20));
        Assert.InRange(Time.time - from, 0.5f, 0.5f + 2 * UnityHost.FrameTime);
        // The shared mesh never had colours and still has none.
        Assert.Empty(shared.colors);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>A skill for the theater: its Go phase makes a bolt at the skill and sends it at the monster (StepMoveObject).</summary>
    static SkillTheater Shot(string name, float time, float speed)
    {
        GameObject prefab = UnityHost.NewPrefab(name);
        prefab.AddComponent<SkillManager>();
        Skill(name, (p, phases) =>
        {
            Step[] bolt = BoltAtTarget(p, phases[0], name + "Bolt");
            StepMoveObject fly = Part("Fly", phases[0].transform).AddComponent<StepMoveObject>();
            fly.stepTo_moveObject = bolt[0];
            fly.stepTo_targetObject = bolt[1];
            fly.time = time;
            fly.speed = speed;
        }, "", "w3")(prefab);
        return prefab.AddComponent<SkillTheater>();
    }

    // ---- the scene ----

    static BattleScene.Spawn Monster(int id, float x, float z = 0f)
    {
        return new BattleScene.Spawn(id, 1, x, z) { bornCD = -1f };
    }

    /// <summary>Starts the stage with these monsters (in the first area) and these skill prefabs' timelines.</summary>
    static void Start(BattleScene.Spawn[] monsters, params Action<GameObject>[] skills)
    {
        Start(new[] { new BattleScene.Area(monsters) }, skills);
    }

    static void Start(BattleScene.Area[] areas, params Action<GameObject>[] skills)
    {
        BattleScene.Start(new BattleScene.Stage(areas)
        {
            skill = prefab => { foreach (Action<GameObject> s in skills) s(prefab); }
        });
        // The portraits and the skill window's buttons, as the scene holds them.
        for (int i = 0; i < Normal().SelectButton.Length; i++)
            Normal().SelectButton[i].PCNum = i;
        GUISkill window = (GUISkill)BattleScene.Window(GUICamera.STATE_Skill);
        for (int i = 0; i < window.Button.Length; i++)
            window.Button[i].gameObject.AddComponent<ButtonUseSkill>().num = i;
    }

    /// <summary>
    /// The timeline of the skill prefab with this effect id: a StepManager for each phase (Go, Shot,
    /// Hit, End) as its children, passing to the next phase when its steps are done; a phase's steps,
    /// "w0.2" a StepWaitForSeconds, "01" a step that signals the receiver (its stepID).
    /// </summary>
    static Action<GameObject> Skill(string effectID, params string[] phases)
    {
        return Skill(effectID, null, phases);
    }

    static Action<GameObject> Skill(string effectID, Action<GameObject, StepManager[]> more, params string[] phases)
    {
        return prefab =>
        {
            // Every skill action is run on every skill prefab the stage builds, so each one
            // filters on the prefab's name and leaves the others alone. Two actions with the same
            // effect id would both add phases to that prefab.
            if (prefab.name != effectID) return;
            StepManager[] managers = new StepManager[phases.Length];
            for (int p = 0; p < phases.Length; p++)
            {
                // Phase p's child is named after SRType p, so the order of the phase strings fixes
                // Go, Shot, Hit, End. An index with no SRType name gets its number as its name.
                managers[p] = Part(((StepManager.SRType)p).ToString(), prefab.transform).AddComponent<StepManager>();
                managers[p].autoChangeStepManager = true;
                // RemoveEmptyEntries turns "" into a phase with no steps. It also keeps doubled
                // spaces from handing AddStep an empty string, where reading step[0] would throw.
                foreach (string step in phases[p].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    AddStep(managers[p], step);
            }
            // This runs after all the phases exist, so more can reach phases[2] by index, turn off
            // its autoChangeStepManager, or add steps behind those from the strings. A skill given
            // fewer phase strings than more indexes would throw.
            if (more != null) more(prefab, managers);
        };
    }

    static Step AddStep(StepManager phase, string step)
    {
        GameObject go = Part("Step" + step, phase.transform);
        if (step[0] != 'w')
            return Set(go.AddComponent<Step>(), s => s.stepID = step);
        // Parsed with the invariant culture so "w0.2" is 0.2 seconds even where the decimal mark
        // is a comma. Any step not starting with 'w' becomes a plain Step whose stepID is the
        // whole string.
        return Set(go.AddComponent<StepWaitForSeconds>(), s => s.seconds = float.Parse(step.Substring(1), CultureInfo.InvariantCulture));
    }

    /// <summary>The Hit phase takes the skill's target (StepSkillManagerCache) and applies the damage to it (StepApplyDamage, dealer the skill).</summary>
    static void HitTarget(GameObject prefab, StepManager[] phases)
    {
        // The target step comes first in the Hit phase, then a 0.1 s wait, then the damage step.
        // The damage step reads the target through stepTo_target, so it hits whatever that step
        // took.
        Step target = TargetStep(prefab, phases[2]);
        AddStep(phases[2], "w0.1");
        StepApplyDamage damage = Part("Damage", phases[2].transform).AddComponent<StepApplyDamage>();
        damage.dealer = prefab;
        damage.stepTo_target = target;
    }

    /// <summary>A step that takes the skill's target (StepSkillManagerCache, monster).</summary>
    static Step TargetStep(GameObject prefab, StepManager phase)
    {
        StepSkillManagerCache target = Part("Target", phase.transform).AddComponent<StepSkillManagerCache>();
        target.skillManager = prefab.GetComponent<SkillManager>();
        target.cacheItem = StepSkillManagerCache.CacheItem.monster;
        return target;
    }

    /// <summary>Steps that make a bolt (a prefab of this name) at the skill and take its target, then a wait
    /// before the step that moves it: the bolt's step and the target's.</summary>
    static Step[] BoltAtTarget(GameObject prefab, StepManager phase, string bolt)
    {
        // Order in the phase: make the bolt, take the target, wait 0.1 s. The caller's mover step
        // goes after these and gets the returned pair, bolt first, target second.
        StepInstantiate make = Part("Bolt", phase.transform).AddComponent<StepInstantiate>();
        make.instantiateObject = UnityHost.NewPrefab(bolt).transform;
        Step target = TargetStep(prefab, phase);
        AddStep(phase, "w0.1");
        return new[] { make, target };
    }

    /// <summary>A skill added to the skill table (a copy of 100 with this effect and these numbers); a god-mode
    /// skill's effect is GodChange (its receiver GodChangeRE).</summary>
    static void TableSkill(int id, string effectID, float reloadTime, float duringTime, float atkPercent)
    {
        // The copy leaves the table's entry 100 as it was. It is a shallow copy, so any reference
        // fields are still shared with entry 100.
        ActiveSkill skill = Copy(ActiveSkillTable.get_ActiveSkill(100));
        skill.skillID = id;
        skill.effectID = effectID;
        skill.reloadTime = reloadTime;
        skill.duringTime = duringTime;
        skill.atkPercent = atkPercent;
        // Overwrites any entry already at this id, so later lookups of the id find this skill.
        ActiveSkillTable.data[id] = skill;
    }

    /// <summary>The god-mode skill prefab: no target, and the god's attack effects and skill (GodSkills 0-2).</summary>
    static void GodChange(GameObject prefab, StepManager[] phases)
    {
        NoTarget(prefab, phases);
        prefab.GetComponent<SkillData>().isGodSkill = true;
        SkillReceiverG receiver = prefab.GetComponent<SkillReceiverG>();
        // The index order matters: godSkillPrefabs 0 and 1 are the attack effects, and 2 is the
        // god's own skill, which gets SkillReceiverT and a timeline instead of a trigger.
        string[] names = { "GodAttack", "GodCritAttack", "GodSkill" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject skill = UnityHost.NewPrefab(names[i]);
            receiver.godSkillPrefabs[i] = skill.AddComponent<SkillData>();
            skill.AddComponent(i == 2 ? typeof(SkillReceiverT) : typeof(God01RE));
            skill.AddComponent<SkillManager>();
            if (i == 2)
            {
                Skill("GodSkill", NoTarget, "01", "", "", "01")(skill);
                continue;
            }
            // An attack effect: what its trigger touches is handed to its StepApplyDamage, the effect the dealer.
            StepApplyDamage damage = Part("Damage", Part("Go", skill.transform).AddComponent<StepManager>().transform).AddComponent<StepApplyDamage>();
            damage.dealer = skill;
            GameObject hitter = Part("Hitter", skill.transform);
            hitter.layer = BattleScene.HeroHitLayer;
            // In the god's-blow test this sphere reaches the monster close to the target but not
            // the one at x = 12.
            Set(hitter.AddComponent<SphereCollider>(), c => { c.isTrigger = true; c.radius = 2.5f; });
            // Whatever the trigger touches is passed to the damage step's object, which hits it
            // with the effect as dealer.
            hitter.AddComponent<TriggerHitter>().hitCatcher = damage.gameObject;
        }
    }

    static T Copy<T>(T o)
    {
        // MemberwiseClone is protected on object, so it is reached through reflection. The result
        // is a shallow copy of o.
        return (T)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(o, null);
    }

    /// <summary>
    /// Takes the same two parameters as a more action, so it can be passed as one or called first
    /// inside a larger one.
    /// </summary>
    static void NoTarget(GameObject prefab, StepManager[] phases) { prefab.GetComponent<SkillData>().NeedTarget = false; }

    static T Set<T>(T t, Action<T> set) { set(t); return t; }

    static GameObject Part(string name, Transform parent)
    {
        GameObject go = UnityHost.NewPrefab(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>The player taps this hero's portrait: its skill window opens.</summary>
    static GUISkill SelectHero(int hero)
    {
        // One frame lets the skill window open before the check.
        Normal().SelectButton[hero].OnButtonRelease();
        UnityHost.Frame();
        Assert.True(BattleScene.Shows(GUICamera.STATE_Skill));
        return (GUISkill)BattleScene.Window(GUICamera.STATE_Skill);
    }

    static void Tap(GUISkill window, int button)
    {
        window.Button[button].GetComponent<ButtonUseSkill>().OnButtonRelease();
    }

    /// <summary>Runs frames until the condition holds, noting each change of the character's HP with the
    /// skill's phase as it stood before the frame ("Hit -84").</summary>
    static List<string> HpChanges(CharaControl who, SkillManager skill, Func<bool> until, int maxFrames)
    {
        List<string> changes = new List<string>();
        float hp = who.GAME_Hp;
        // The phase is read after the HP check each frame, so a change is filed under the phase
        // that stood before the frame that made it. The label is the SRType name and the signed
        // change, negative for damage.
        int phase = skill.currentType;
        Assert.True(UnityHost.RunUntil(() =>
        {
            if (who.GAME_Hp != hp) changes.Add((StepManager.SRType)phase + " " + (who.GAME_Hp - hp));
            hp = who.GAME_Hp;
            phase = skill.currentType;
            return until();
        }, maxFrames));
        return changes;
    }

    /// <summary>Runs frames until the skill's timeline has played and stopped, with a look each frame; its phases in turn.</summary>
    static List<int> Phases(SkillManager skill, Action eachFrame, int maxFrames)
    {
        List<int> phases = new List<int>();
        Assert.True(UnityHost.RunUntil(() =>
        {
            // Only changes are noted, so a phase repeated back to back shows once. The list starts
            // with -1 when the first look comes before the timeline has begun.
            if (phases.Count == 0 || phases[phases.Count - 1] != skill.currentType) phases.Add(skill.currentType);
            eachFrame();
            // Requiring two entries keeps the loop from stopping on the -1 seen before the cast
            // starts. A timeline that never leaves -1 uses up the frames and fails the assert.
            return phases.Count > 1 && skill.currentType < 0;
        }, maxFrames));
        return phases;
    }

    static Transform Find(string name)
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.transform;
    }

    static GUINormalIcons Normal() { return (GUINormalIcons)BattleScene.Window(GUICamera.STATE_Gui); }
}
