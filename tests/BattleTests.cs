/*
 * Runs whole battle stages through the test host and checks their combat, AI, waves and win and
 * lose rules. Each test calls Boot, builds a party with BattleScene.Party, passes one or more
 * areas of spawn points to BattleScene.Start, then advances time with Run, UnityHost.Frame,
 * RunFrames or RunUntil, and reads the static game state (ChaData, StateControl, MapData, the
 * tables) and the GUI windows shown. Many tests overwrite stats such as crit, regeneration or
 * damage reduction after the start so that each hit has a known size. Drag and Kill at the end
 * feed touch input frame by frame and deal a killing blow from the first hero. Most tests end by
 * asserting that UnityHost.Errors is empty, so an error logged at any step fails the test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Battles: the stage's start, combat, AI, waves, and the win and lose rules.</summary>
public class BattleTests : GameTest
{
    /// <summary>
    /// The arguments to Party match the GoodGuyTable ids read below: 0 for the knight and 9 for the
    /// priest, in that order in ChaData.charaControls.
    /// </summary>
    [Fact]
    public void StageStartsWithTheSavesPartyAndOpensTheFirstArea()
    {
        Boot();
        List<PC> party = BattleScene.Party(0, 9);
        party[0].Level = 25;
        // Puts skill 200 in the second active slot. The loop further down checks both filled slots
        // against the skill table, and the third slot must stay empty.
        party[0].ActiveSkills[1] = 200;
        // A Spawn takes a monster id, a count, then x and z. With bornCD -1 the first monster
        // already exists when Start returns; bornCD 0.5 holds the second one back.
        BattleScene.Start(new BattleScene.Area(
            new BattleScene.Spawn(1001) { bornCD = -1f },
            new BattleScene.Spawn(1002, 1, 5f, 1f) { bornCD = 0.5f }));

        Assert.Equal(LevelLoader.gameBuildSceneName, Application.loadedLevelName);
        PCControl knight = ChaData.charaControls[0], priest = ChaData.charaControls[1];
        Assert.Equal(2, ChaData.charaControls.Length);
        Assert.Equal(ChaData.Job.Knight, knight.job);
        Assert.Equal(ChaData.Job.Priest, priest.job);
        // Level 25 is past the second class (20): the second class's model.
        Assert.Equal("Hero" + GoodGuyTable.get_GoodGuy(0).secondClassModelID + "(Clone)", knight.charaAnimation.name);
        Assert.Equal("Hero" + GoodGuyTable.get_GoodGuy(9).modelID + "(Clone)", priest.charaAnimation.name);
        // The levels and models of its class changes, for the level-ups after a victory.
        Assert.Equal(new[] { 20, 40 }, knight.ClassChangeLV);
        Assert.Equal(new[] { GoodGuyTable.get_GoodGuy(0).secondClassModelID, GoodGuyTable.get_GoodGuy(0).thirdClassModelID }, knight.ClassChangeModel);
        // HP (320 + 25 x 25) x 1.1 (passive 100000); attack 30 + 25 x 3 + 10 (weapon 1000);
        // defence 12 + 25 x 1 + 5 (armour 101000) + 2 (glove 201000).
        Assert.Equal(1039, knight.STA_MaxHp);
        Assert.Equal(1039f, knight.GAME_Hp);
        Assert.Equal(115f, knight.GAME_Atk);
        Assert.Equal(44f, knight.GAME_Def);
        Assert.Equal(100f / 80f, knight.GAME_MSpd);
        // Its skills, from the SkillList by effect id, with the skill table's cooldown.
        for (int i = 0; i < 2; i++)
        {
            ActiveSkill skill = ActiveSkillTable.get_ActiveSkill(party[0].ActiveSkills[i]);
            Assert.Equal(skill.effectID, knight.Skills[i].name);
            Assert.Equal(skill.reloadTime, knight.Skills[i].ReloadTime);
            // Each skill object is created as a child of its hero's transform.
            Assert.Same(knight.transform, knight.Skills[i].transform.parent);
        }
        Assert.Null(knight.Skills[2]);
        // AI on: the knight's enemies are the monsters, the priest heals the party.
        Assert.IsType<AIPC>(knight.AI);
        Assert.True(knight.AI.isActive && knight.isControlable && !knight.isInvincible);
        Assert.Equal(ChaData.PlayerEnemys, knight.AI.enemyType);
        Assert.Equal(ChaData.MonsterEnemys, priest.AI.enemyType);
        Assert.Equal(1, ChaData.HealChasNum[0]);
        // HP bars: the party's green bar, full.
        Transform bar = knight.transform.Find("Effect" + EffectManager.Effect_HpBar + "(Clone)");
        Assert.True(knight.hpBar.enabled);
        Assert.True(bar.Find("GreenBar").gameObject.activeSelf);
        Assert.False(bar.Find("YellowBar").gameObject.activeSelf);
        // A full bar has a local x scale of 1.
        Assert.Equal(1f, bar.Find("GreenBar").localScale.x);

        // The first area: the party at its start positions, the pre-spawned monster there and going.
        Assert.Equal(0, StateControl.AreaNow);
        Assert.True(StateControl.isPlaying);
        Assert.True(MapData.Areas[0].gameObject.activeSelf);
        // The knight starts at x = -1. Later tests use this start point to judge who is nearer and
        // whether the knight has moved.
        Assert.Equal(new Vector3(-1f, 0f, 0f), knight.trans.position);
        Assert.True(BattleScene.Shows(GUICamera.STATE_Gui));
        EnemyControl first = Assert.Single(BattleScene.Monsters());
        Assert.Equal(1001, first.ID);
        Assert.True(first.AI.isActive);
        Assert.Equal(80f, first.GAME_Hp);
        // Monsters show the yellow bar, where the party shows the green one.
        Assert.True(first.transform.Find("Effect" + EffectManager.Effect_HpBar + "(Clone)/YellowBar").gameObject.activeSelf);
        // The other spawn point sends its monster 0.5 s after the area started.
        Run(0.4f);
        Assert.Single(BattleScene.Monsters());
        Run(0.2f);
        Assert.Contains(BattleScene.Monsters(), m => m.ID == 1002);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// One level-10 knight against one monster 1001 at x = 2. Crit 0 and regeneration 0 keep each
    /// HP drop a single plain hit, and a damage reduction of 0.875 stretches the fight to ten
    /// blows.
    /// </summary>
    [Fact]
    public void HeroAndMonsterCloseInAndTradeBlowsOnCooldownUntilTheMonsterDiesForItsExp()
    {
        Boot();
        BattleScene.Party(0)[0].Level = 10;
        BattleScene.Start(new BattleScene.Area(new BattleScene.Spawn(1001, 1, 2f) { bornCD = -1f }));
        PCControl knight = ChaData.charaControls[0];
        EnemyControl monster = BattleScene.Monsters()[0];
        knight.GAME_Crit = 0f;      // plain blows for the knight (the monster's table crit makes every blow of its a crit)
        knight.GAME_Reg = 0f;
        monster.GAME_DR = 0.875f;

        // The frame loop below fills these lists with the size and time of each hit the monster
        // takes and each hit the knight takes.
        List<float> monsterHits = new List<float>(), monsterHitTimes = new List<float>(), knightHits = new List<float>();
        float monsterHp = monster.GAME_Hp, knightHp = knight.GAME_Hp, knightHitTime = 0f;
        bool knightMoved = false, monsterMoved = false;
        // The predicate runs once per frame. Wrapping RunUntil in Assert.True fails the test if
        // the monster is not dead within the limit of 600.
        Assert.True(UnityHost.RunUntil(() =>
        {
            // The |= latches: once a fighter has left its start x, the flag stays true even if a
            // pushback moves it back.
            knightMoved |= knight.trans.position.x > -1f;
            monsterMoved |= monster.trans.position.x < 2f;
            // Each frame's HP is compared with the previous frame's, so every drop is logged once
            // with its time. The stored values are updated only after both checks.
            if (monster.GAME_Hp < monsterHp) { monsterHits.Add(monsterHp - monster.GAME_Hp); monsterHitTimes.Add(Time.time); }
            if (knight.GAME_Hp < knightHp) { knightHits.Add(knightHp - knight.GAME_Hp); knightHitTime = Time.time; }
            monsterHp = monster.GAME_Hp;
            knightHp = knight.GAME_Hp;
            return monster.isDead;
        }, 600));

        Assert.True(knightMoved && monsterMoved);
        // (70 - 2) x (1 - 0.875) a blow, 80 HP: ten blows, one each 1.5 s (the knight's attack speed).
        float blow = FuncData.GetDamage((int)knight.GAME_Atk, (int)monster.GAME_Def) * (1f - monster.GAME_DR);
        Assert.Equal(8.5f, blow);
        Assert.Equal(10, monsterHits.Count);
        Assert.All(monsterHits.GetRange(0, 9), h => Assert.Equal(blow, h));
        // Nine blows take 9 x 8.5 = 76.5, so the tenth takes only the remaining 3.5. The last hit
        // is capped at the HP left, and the HP ends at exactly 0.
        Assert.Equal(80f - 9 * blow, monsterHits[9]);
        for (int i = 1; i < monsterHitTimes.Count; i++)
            Assert.InRange(monsterHitTimes[i] - monsterHitTimes[i - 1], knight.GAME_ASpd - 0.001f, knight.GAME_ASpd + 2 * UnityHost.FrameTime);
        // Each blow pushes the monster back (the knight's pow 60 over its weight 30): it fights on to the end.
        Assert.InRange(monsterHitTimes[9] - knightHitTime, 0f, monster.GAME_ASpd + 2 * UnityHost.FrameTime);
        // The monster's crits on the knight's defence of 29: the least damage, 1.
        Assert.NotEmpty(knightHits);
        Assert.All(knightHits, h => Assert.Equal(FuncData.GetCritDamage((int)monster.GAME_Atk, (int)knight.GAME_Def, monster.GAME_CritD), h));
        // The monster's crit damage against a defence of 29 comes to 1, the same for every hit on
        // the knight.
        Assert.Equal(1, FuncData.GetCritDamage((int)monster.GAME_Atk, (int)knight.GAME_Def, monster.GAME_CritD));

        Assert.Equal(0f, monster.GAME_Hp);
        Assert.Equal(CharaControl.actionDead, monster.GetActionNow());
        // The dead monster is detached from its parent at once, and its table EXP is added to
        // ClearEXP.
        Assert.Null(monster.trans.parent);
        Assert.Equal(BadGuyTable.get_BadGuy(1001).exp, StateControl.ClearEXP);
        Run(0.2f);
        // 0.2 s after the kill the knight has dropped the dead monster as its target.
        Assert.Null(knight.actionTarget);
        Run(monster.deadTime);
        // After deadTime the object is destroyed, and Unity's overloaded == reports a destroyed
        // object as equal to null.
        Assert.True(monster == null);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// A knight and a priest, both with crit forced to 1. The first half measures the knight's
    /// combo against a monster at x = 0.4, the second half turns the priest's blows on the knight.
    /// </summary>
    [Fact]
    public void AHeroCritIsAComboOfThreeCritBlowsAndAPriestsBlowsHealTheHeroItIsSetOn()
    {
        Boot();
        BattleScene.Party(0, 9);
        BattleScene.Start(new BattleScene.Area(new BattleScene.Spawn(1001, 1, 0.4f) { bornCD = -1f }));
        PCControl knight = ChaData.charaControls[0], priest = ChaData.charaControls[1];
        EnemyControl monster = BattleScene.Monsters()[0];
        monster.GAME_DR = 0.75f;
        knight.GAME_Crit = priest.GAME_Crit = 1f;      // every blow a crit

        List<float> hits = new List<float>(), times = new List<float>();
        float hp = monster.GAME_Hp;
        UnityHost.RunUntil(() =>
        {
            if (monster.GAME_Hp < hp) { hits.Add(hp - monster.GAME_Hp); times.Add(Time.time); }
            hp = monster.GAME_Hp;
            // The fourth hit kills the monster (see below), so either condition ends the loop
            // there.
            return hits.Count == 4 || monster.isDead;
        }, 150);
        // (43 - 2) x 2 (crit damage) x (1 - 0.75): three blows a third of the attack time apart, then the next combo.
        float blow = FuncData.GetCritDamage((int)knight.GAME_Atk, (int)monster.GAME_Def, knight.GAME_CritD) * 0.25f;
        Assert.Equal(20.5f, blow);
        // Three hits of 20.5 take 61.5, so the fourth takes only the 18.5 left of the 80 HP.
        Assert.Equal(new[] { blow, blow, blow, 80f - 3 * blow }, hits.ToArray());
        Assert.InRange(times[1] - times[0], knight.GAME_ASpd / 3f - 0.001f, knight.GAME_ASpd / 3f + UnityHost.FrameTime);
        Assert.InRange(times[2] - times[1], knight.GAME_ASpd / 3f - 0.001f, knight.GAME_ASpd / 3f + UnityHost.FrameTime);
        // The fourth hit starts the next combo, so it lands at least one full attack time after
        // the first.
        Assert.True(times[3] - times[0] >= knight.GAME_ASpd - 0.001f);

        // The priest's blows on the hurt knight give back HP: its attack (-18 - 3 + 7) is negative, crits doubled, up to full HP.
        knight.GAME_Reg = 0f;
        knight.GAME_Hp = 100f;
        priest.ActionAttack(knight);
        // Setting the priest on the knight records the knight's index in charaControls, 0, as the
        // heal target.
        Assert.Equal(0, ChaData.HealChasTarget[0]);
        float before = knight.GAME_Hp;
        Assert.True(UnityHost.RunUntil(() => knight.GAME_Hp > before, 60));
        Assert.Equal(-14f, priest.GAME_Atk);
        // The priest's attack is negative, so subtracting it times the crit damage raises HP by 14
        // x GAME_CritD.
        Assert.Equal(before - priest.GAME_Atk * priest.GAME_CritD, knight.GAME_Hp);
        knight.GAME_Hp = knight.GAME_MaxHp - 1f;
        Run(2f);
        // Starting 1 below the maximum, 2 s of heals leave HP at exactly the maximum and not above
        // it.
        Assert.Equal(knight.GAME_MaxHp, knight.GAME_Hp);
        Assert.False(knight.isDead);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void HeroAIAttacksTheNearestMonsterInReachAndAnswersAHitFromAfar()
    {
        Boot();
        BattleScene.Party(0);
        // From the knight at (-1, 0): (0.4, 0) is 1.4 away, (0.2, 0.8) 1.44, but the AI weighs depth by 0.6.
        BattleScene.Start(new BattleScene.Area(
            new BattleScene.Spawn(1001, 1, 0.4f) { bornCD = -1f },
            new BattleScene.Spawn(1001, 1, 0.2f, 0.8f) { bornCD = -1f },
            new BattleScene.Spawn(1001, 1, 8f) { bornCD = -1f }));
        // A single frame is enough for the AI to pick a target and start attacking.
        UnityHost.Frame();
        EnemyControl nearest = BattleScene.Monsters().Find(m => m.trans.position.z > 0.5f);
        Assert.Same(nearest, ChaData.charaControls[0].actionTarget);
        Assert.Equal(CharaControl.actionAttack, ChaData.charaControls[0].GetActionNow());

        // No monster in reach: the knight waits, until a ranged monster's shot reaches it.
        Restart();
        Boot();
        BattleScene.Party(0);
        BattleScene.Start(new BattleScene.Area(new BattleScene.Spawn(1002, 1, 5f) { bornCD = -1f }));
        PCControl knight = ChaData.charaControls[0];
        EnemyControl archer = BattleScene.Monsters()[0];
        // Monster 1002 at x = 5 is out of reach, so after 0.5 s the knight still has no target.
        Run(0.5f);
        Assert.Null(knight.actionTarget);
        Assert.True(UnityHost.RunUntil(() => knight.actionTarget != null, 150));
        Assert.Same(archer, knight.actionTarget);
        // The target arrives together with damage, which shows that a hit set it.
        Assert.True(knight.GAME_Hp < knight.GAME_MaxHp);
        Run(0.3f);
        // After 0.3 s more the knight has moved forward from its start x of -1 toward the archer.
        Assert.True(knight.trans.position.x > -1f);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// Setting RandomSkill1Percent to 1 edits the shared table entry of monster 1002's AI before
    /// Start, so the caster's random skill fires at its first check.
    /// </summary>
    [Fact]
    public void MonsterAIFollowsHateAndUsesItsHpAndRandomSkills()
    {
        Boot();
        MonsterAITable.get_MonsterAI(BadGuyTable.get_BadGuy(1002).AIID).RandomSkill1Percent = 1f; // always, when its check comes
        // Party(0, 2) makes charaControls[1] the archer that the brute's target type picks.
        BattleScene.Party(0, 2);
        BattleScene.Start(new BattleScene.Area(
            new BattleScene.Spawn(1003, 1, 12f, -2f) { bornCD = -1f },
            new BattleScene.Spawn(1002, 1, 12f, 2f) { bornCD = -1f }));
        float started = Time.time;
        PCControl knight = ChaData.charaControls[0], archer = ChaData.charaControls[1];
        EnemyControl brute = BattleScene.Monsters().Find(m => m.ID == 1003), caster = BattleScene.Monsters().Find(m => m.ID == 1002);
        AIMonsterNew ai = (AIMonsterNew)brute.AI;

        // It picks the archer (target type), then the knight's hit (hate 100) takes it over; the archer's (hate 10) doesn't.
        Assert.Same(archer, ai.GetTarget(AIDefault.AITarget_Archer, ai.autoDistance));
        brute.ActionAttack(archer);
        // The Hit calls here take the attacker first and the damage second. A damage of 1 is
        // enough for hate to move the target.
        brute.Hit(knight, 1f, 0f, Vector3.zero, false, 2f);
        Assert.Same(knight, brute.actionTarget);
        brute.Hit(archer, 1f, 0f, Vector3.zero, false, 2f);
        Assert.Same(knight, brute.actionTarget);

        // Its HP skill (6400 below half its HP): not above half, then once at half.
        int hpSkill = System.Array.IndexOf(brute.SkillID, MonsterAITable.get_MonsterAI(3).HPSkill1ID);
        // The damage passed is the defence plus the HP minus 61, so after the defence is taken
        // off, 61 HP remain, which is still above half.
        brute.Hit(knight, brute.GAME_Def + brute.GAME_Hp - 61f, 0f, Vector3.zero, false, 2f);
        Assert.Equal(61f, brute.GAME_Hp);
        UnityHost.RunFrames(3);
        Assert.Equal(-1, brute.skillReadyNum);
        // Passing defence + 1 takes exactly one more HP, bringing the brute to half and setting
        // its HP skill ready.
        brute.Hit(knight, brute.GAME_Def + 1f, 0f, Vector3.zero, false, 2f);
        UnityHost.RunFrames(3);
        Assert.Equal(hpSkill, brute.skillReadyNum);
        Assert.Equal(CharaControl.actionSkill, brute.GetActionNow());
        Assert.True(brute.Skills[hpSkill].gameObject.activeSelf);
        // The skill's cooldown has only just started running.
        Assert.InRange(brute.Skills[hpSkill].ReloadTimeNow, 19.5f, 20f);

        // Its random skill (6500): at the first check, 3 s after it went.
        Assert.True(UnityHost.RunUntil(() => caster.skillReadyNum >= 0, 150));
        Assert.InRange(Time.time - started, 3f - UnityHost.FrameTime, 3f + 2 * UnityHost.FrameTime);
        // The ready skill's object is named after the table's effect id, as for the heroes'
        // skills.
        Assert.Equal(ActiveSkillTable.get_ActiveSkill(6500).effectID, caster.Skills[caster.skillReadyNum].name);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// The first spawn sends two monsters 1001 one at a time, each at least rebornCD after the
    /// previous one died. The second spawn starts after wave 1 ends and uses a birth effect.
    /// </summary>
    [Fact]
    public void WavesSendTheNextMonsterWhenOneDiesAndTheNextWaveWhenOneEnds()
    {
        Boot();
        BattleScene.Party(0);
        BattleScene.Start(new BattleScene.Area(
            new BattleScene.Spawn(1001, 2, 8f) { rebornCD = 1f },
            new BattleScene.Spawn(1003, 1, 8f) { wave = 2, afterWave = 1, bornEffect = true }));
        // Without a bornCD the first monster appears within a few frames, at the spawn point's (8,
        // 0, 0).
        Assert.True(UnityHost.RunUntil(() => BattleScene.Monsters().Count == 1, 5));
        EnemyControl first = BattleScene.Monsters()[0];
        Assert.Equal(1001, first.ID);
        Assert.Equal(new Vector3(8f, 0f, 0f), first.trans.position);

        Kill(first);
        float died = Time.time;
        Assert.True(UnityHost.RunUntil(() => BattleScene.Monsters().Count == 1, 60));
        Assert.True(Time.time - died >= 1f);
        EnemyControl second = BattleScene.Monsters()[0];
        Assert.Equal(1001, second.ID);
        Assert.NotSame(first, second);
        Assert.True(second.AI.isActive);

        // The first wave is over: the second (started by wave 1) sends its monster, growing out of its
        // birth effect before it goes; the area isn't clear.
        Kill(second);
        Assert.True(UnityHost.RunUntil(() => BattleScene.Monsters().Count == 1, 60));
        EnemyControl third = BattleScene.Monsters()[0];
        Assert.Equal(1003, third.ID);
        // Once wave 1 is over, its child under "Wave Group" is removed from the area.
        Assert.Null(MapData.Areas[0].Find("Wave Group/Wave01"));
        Assert.Equal(Vector3.zero, third.trans.localScale);
        // During the birth effect the monster has zero scale and no AI. Both are set up once the
        // effect has run its course, before 1.1 s.
        Assert.Null(third.AI);
        Run(1.1f);
        Assert.Equal(Vector3.one, third.trans.localScale);
        Assert.True(third.AI.isActive);
        Run(0.5f);
        Assert.True(StateControl.isPlaying);
        Assert.False(BattleScene.Shows(GUICamera.STATE_GameClear));
        // Only the two 1001 kills have been credited, because the 1003 is still alive.
        Assert.Equal(2 * BadGuyTable.get_BadGuy(1001).exp, StateControl.ClearEXP);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ClearingAnAreaOpensTheNextAndClearingTheLastWinsTheStage()
    {
        Boot();
        BattleScene.Party(0);
        // The next area is 20 m on, through a teleport: the party walks to its spot (3 m for the knight), is
        // carried over and walks to the next area's start (a walk ends where a hero stops getting on, too).
        BattleScene.Area first = new BattleScene.Area(new BattleScene.Spawn(1001, 1, 8f) { bornCD = -1f });
        // PathTeleport joins WinbyDestroyAll on the first area, so clearing it moves the party on
        // instead of ending the stage.
        first.rules = new[] { typeof(WinbyDestroyAll), typeof(PathTeleport) };
        first.setup = a => a.GetComponent<PathTeleport>().teleportSpotStart = new Vector3(1f, 0f, 0f);
        BattleScene.Start(first,
            new BattleScene.Area(new BattleScene.Spawn(1002, 1, 8f) { bornCD = -1f }) { position = new Vector3(20f, 0f, 0f) });
        Kill(BattleScene.Monsters()[0]);
        Run(0.5f);
        // 0.5 s after the kill the party is still in the first area, on its way.
        Assert.Equal(0, StateControl.AreaNow);
        Assert.True(UnityHost.RunUntil(() => StateControl.AreaNow == 1 && StateControl.isPlaying, 600));
        // The knight ends at 20 + (-1): the same offset from the new area's position as its start
        // point had in the first area.
        Assert.Equal(new Vector3(19f, 0f, 0f), ChaData.charaControls[0].trans.position);
        EnemyControl next = Assert.Single(BattleScene.Monsters());
        Assert.Equal(1002, next.ID);
        Assert.True(next.AI.isActive);
        // Unity's == reports the destroyed cleared area as null.
        Assert.True(MapData.Areas[0] == null); // the cleared area is gone
        Assert.False(BattleScene.Shows(GUICamera.STATE_GameClear));

        Kill(next);
        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_GameClear), 120));
        Assert.False(StateControl.isPlaying);
        // The stage is won: play stops and the heroes' AI is switched off.
        Assert.False(ChaData.charaControls[0].AI.isActive);
        // The stage's id is stored as passed once it is won.
        Assert.Equal(101, PlayerData.passedStage);
        Assert.True(AchievementManager.isWin);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// A boss 1004 with three 1001 beside it. Under WinbyDestroyTarget only the boss's death wins
    /// the stage.
    /// </summary>
    [Fact]
    public void KillingTheTargetMonsterClearsTheRestAndWinsTheStage()
    {
        Boot();
        BattleScene.Party(0);
        BattleScene.Area area = new BattleScene.Area(
            new BattleScene.Spawn(1004, 1, 9f) { bornCD = -1f },
            new BattleScene.Spawn(1001, 3, 8f, 1f) { bornCD = -1f });
        area.rules = new[] { typeof(WinbyDestroyTarget) };
        area.setup = a => a.GetComponent<WinbyDestroyTarget>().targetNPCID = 1004;
        BattleScene.Start(area);
        EnemyControl boss = BattleScene.Monsters().Find(m => m.ID == 1004);

        Kill(BattleScene.Monsters().Find(m => m.ID == 1001));
        // The stage goes on after a plain monster dies, and another 1001 is out 1.5 s later.
        Run(1.5f);
        Assert.True(StateControl.isPlaying);
        Assert.Contains(BattleScene.Monsters(), m => m.ID == 1001);

        int exp = StateControl.ClearEXP;
        Kill(boss);
        Assert.Empty(BattleScene.Monsters());
        // The EXP added holds the boss's and one 1001's, for the single 1001 alive when the boss
        // died and the rest were cleared.
        Assert.Equal(exp + BadGuyTable.get_BadGuy(1004).exp + BadGuyTable.get_BadGuy(1001).exp, StateControl.ClearEXP);
        // The touch input is switched off as soon as the target falls.
        Assert.False(StateControl.finger.enabled);
        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_GameClear), 200));
        // The game runs at normal speed when the clear window shows.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(101, PlayerData.passedStage);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// Two areas with a 3 s WinbyTimeUp. The second area shares the same rules array and setup, and
    /// also sets NeedCleanAllWhenWin.
    /// </summary>
    [Fact]
    public void WhenTheTimeIsUpTheMonstersStopAndTheStageIsWon()
    {
        Boot();
        BattleScene.Party(0);
        BattleScene.Area area = new BattleScene.Area(new BattleScene.Spawn(1001, 1, 8f) { bornCD = -1f });
        area.rules = new[] { typeof(WinbyTimeUp) };
        area.setup = a => a.GetComponent<WinbyTimeUp>().TotalTime = 3f;
        BattleScene.Area cleanAll = new BattleScene.Area(new BattleScene.Spawn(1002, 1, 8f) { bornCD = -1f });
        cleanAll.rules = area.rules;
        cleanAll.setup = a => { area.setup(a); a.GetComponent<WinbyTimeUp>().NeedCleanAllWhenWin = true; };
        BattleScene.Start(area, cleanAll);
        EnemyControl monster = BattleScene.Monsters()[0];

        // At 2.8 s the stage is still running; at 3.1 s the time is up.
        Run(2.8f);
        Assert.True(StateControl.isPlaying);
        Assert.True(monster.AI.isActive);
        Run(0.3f);
        Assert.False(StateControl.isPlaying);
        Assert.False(monster.AI.isActive);
        // The monster's AI is stopped and the area's wave group is emptied.
        Assert.Equal(0, MapData.Areas[0].Find("Wave Group").childCount);

        // The next area's time up clears all its monsters, for their EXP, and wins the stage.
        Assert.True(UnityHost.RunUntil(() => StateControl.AreaNow == 1 && StateControl.isPlaying, 120));
        EnemyControl next = BattleScene.Monsters().Find(m => m.ID == 1002);
        int exp = StateControl.ClearEXP;
        // 3.1 s covers the second area's 3 s timer. Its monster is killed rather than just
        // stopped, and its EXP is credited.
        Run(3.1f);
        Assert.True(next.isDead);
        Assert.Equal(exp + BadGuyTable.get_BadGuy(1002).exp, StateControl.ClearEXP);
        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_GameClear), 60));
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// Each pass kills charaControls[0]. The array shrinks after each refusal, so the first pass
    /// kills the knight and the second the priest.
    /// </summary>
    [Fact]
    public void TheStageIsLostWhenTheLastHeroFalls()
    {
        Boot();
        BattleScene.Party(0, 9);
        BattleScene.Start(new BattleScene.Area(new BattleScene.Spawn(1001, 1, 8f) { bornCD = -1f }));
        EnemyControl monster = BattleScene.Monsters()[0];

        for (int fallen = 1; fallen <= 2; fallen++)
        {
            PCControl hero = ChaData.charaControls[0];
            // 99999 damage from the monster kills the hero in one call.
            hero.Hit(monster, 99999f, 0f, Vector3.zero, false, 2f);
            Assert.True(hero.isDead);
            // The revive offer comes; the player turns it down.
            Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_HeroRevive), 90));
            // The revive window pauses the game with a time scale of 0 until the player answers.
            Assert.Equal(0f, Time.timeScale);
            ((GUIHeroRevive)BattleScene.Window(GUICamera.STATE_HeroRevive)).buttonCancel.OnButtonRelease();
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(2 - fallen, ChaData.charaControls.Length);
            Run(1f);
            // Only after the last hero falls does the game-over window show.
            Assert.Equal(fallen == 2, BattleScene.Shows(GUICamera.STATE_GameOver));
            // The stage's rule (on its RootArea) has ended it, and is spent.
            Assert.Equal(fallen == 2, GameObject.FindWithTag("RootArea").GetComponent<LosebyAllPCDead>() == null);
        }
        Assert.False(BattleScene.Shows(GUICamera.STATE_Gui));
        // A lost stage leaves the passed time at -1 and does not record stage 101 as passed.
        Assert.Equal(-1f, AchievementManager.passedStageTime);
        Assert.NotEqual(101, PlayerData.passedStage);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheStageIsLostWhenTheLastNpcToProtectDies()
    {
        Boot();
        BadGuy npc = new BadGuy();
        // Copies every public field of monster 1001's table row into the new row, then changes its
        // id and type so that it becomes an NPC with 1001's stats.
        foreach (System.Reflection.FieldInfo f in typeof(BadGuy).GetFields())
            f.SetValue(npc, f.GetValue(BadGuyTable.get_BadGuy(1001)));
        npc.chaId = 1901;
        npc.typeID = 2; // an NPC
        // Registering the row in BadGuyTable.data lets a Spawn use its id like any monster's.
        BadGuyTable.data[npc.chaId] = npc;
        BattleScene.Party(0);
        BattleScene.Area area = new BattleScene.Area(
            new BattleScene.Spawn(npc.chaId, 1, 0f, 2f) { bornCD = -1f },
            new BattleScene.Spawn(1001, 3, 8f) { bornCD = -1f });
        area.rules = new[] { typeof(WinbyDestroyAll), typeof(LosebyNPCDead) };
        BattleScene.Start(area);
        // The escort is looked up under ChaData.ChaRoot[5] rather than through
        // BattleScene.Monsters.
        EnemyControl escort = ChaData.ChaRoot[5].GetComponentInChildren<EnemyControl>();
        Assert.Equal(ChaData.Job.NPC, escort.job);

        Kill(BattleScene.Monsters()[0]);
        Run(3f);
        // A monster's death does not end the stage while the NPC lives.
        Assert.True(StateControl.isPlaying);
        Assert.False(BattleScene.Shows(GUICamera.STATE_GameOver));

        escort.Hit(BattleScene.Monsters()[0], 99999f, 0f, Vector3.zero, false, 2f);
        Assert.True(escort.isDead);
        UnityHost.Frame();
        // One frame after the escort dies, the heroes' AI is switched off, before the game-over
        // window shows.
        Assert.False(ChaData.charaControls[0].AI.isActive);
        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_GameOver), 150));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// Drags start one unit above the knight so that the touch lands on the hero rather than on the
    /// ground.
    /// </summary>
    [Fact]
    public void ADragFromAHeroToAMonsterSetsItOnTheMonsterAndADragToTheGroundWalksItThere()
    {
        Boot();
        BattleScene.Party(0);
        BattleScene.Start(new BattleScene.Area(new BattleScene.Spawn(1001, 1, 6f) { bornCD = -1f }));
        PCControl knight = ChaData.charaControls[0];
        EnemyControl monster = BattleScene.Monsters()[0];

        Drag(knight.trans.position + Vector3.up, monster.trans.position + Vector3.up);
        // Dropping on a monster opens the skill window and sets the knight attacking that monster.
        Assert.True(BattleScene.Shows(GUICamera.STATE_Skill));
        Assert.Same(monster, knight.actionTarget);
        Assert.Equal(CharaControl.actionAttack, knight.GetActionNow());

        Vector3 spot = new Vector3(-3f, 0f, 2f);
        Drag(knight.trans.position + Vector3.up, spot);
        // Dropping on open ground gives a move order, and the knight walks to within 0.1 of the
        // spot.
        Assert.Equal(CharaControl.actionMove, knight.GetActionNow());
        Assert.True(UnityHost.RunUntil(() => (knight.trans.position - spot).magnitude < 0.1f, 90));
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>A finger put on the screen where the point "from" shows, moved to where "to" shows, held there and lifted, a frame each.</summary>
    static void Drag(Vector3 from, Vector3 to)
    {
        // WorldToScreenPoint returns a Vector3, and the conversion to Vector2 drops its depth.
        Vector2 a = Camera.main.WorldToScreenPoint(from), b = Camera.main.WorldToScreenPoint(to);
        foreach (Touch touch in new[] { new Touch { position = a, phase = TouchPhase.Began }, new Touch { position = b, phase = TouchPhase.Moved },
            new Touch { position = b, phase = TouchPhase.Stationary }, new Touch { position = b, phase = TouchPhase.Ended } })
        {
            // Only one touch is set before each frame, so every phase is seen in a frame of its
            // own.
            UnityHost.SetTouches(touch);
            UnityHost.Frame();
        }
    }

    /// <summary>A hero's killing blow on a monster.</summary>
    static void Kill(EnemyControl monster)
    {
        // The first hero is given as the attacker, so the kill is credited to the party and its
        // EXP is added. The party must not be empty.
        monster.Hit(ChaData.charaControls[0], 99999f, 0f, Vector3.zero, false, 2f);
        Assert.True(monster.isDead);
    }
}
