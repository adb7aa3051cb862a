/*
 * Drives battles through the game's own buttons to check what each purchase offer grants when the
 * billing answer is unpaid, paid or cancelled: hero revives, halved cooldowns, gold packs, double
 * gold and god mode. Every test boots the game and reads save slot 1, most through StartBattle,
 * and those that need the pause offers build their buttons with BuildPauseWindow and Part. Fall
 * kills a hero and returns the revive window it opens. NextRandom fixes which extra offer the game
 * draws next. Paid and Answer set IABBinding.answerForTest for the one button press they wrap.
 * Tests that call Restart and read slot 1 again check that money and flags reached the save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Purchases in battle: hero revive, half cooldown, the pause windows' offers (retry for gold: BattleEndTests).</summary>
public class BattlePurchaseTests : GameTest
{
    /// <summary>
    /// Hero 9 leads and the knight, hero 0, is second, so the fallen hero is not the leader. No
    /// press is wrapped in Paid, so the billing answer stays unpaid. The failure screen must keep
    /// the game frozen until it is closed, and the hero is then removed without any change to
    /// money.
    /// </summary>
    [Fact]
    public void AnUnpaidReviveLeavesTheHeroDeadAndSaysThePurchaseFailed()
    {
        Boot();
        PlayerData.ReadFileSaveString(1);
        BattleScene.Party(0, 9);
        PlayerData.team[0] = 1;     // the priest leads, the knight second
        PlayerData.team[1] = 0;
        BattleScene.Start(new BattleScene.Area(new BattleScene.Spawn(1001, 1, 12f) { bornCD = -1f }));
        int money = PlayerData.money;
        // charaControls follows the team order, so with the priest leading, index 1 is the knight,
        // as the next line asserts.
        PCControl knight = ChaData.charaControls[1];
        Assert.Equal(ChaData.Job.Knight, knight.job);
        GUIHeroRevive window = Fall(knight);
        string name = TextTable.get_CharacterTextByID(GoodGuyTable.get_GoodGuy(0).nameID);
        // Both texts put the fallen hero's name in place of the **** marker, so the name is looked
        // up from hero 0's table entry.
        Assert.Equal(TextTable.get_UITextByID(221).Replace("****", name), window.HeroReviveString[2].Text);
        Assert.Equal(TextTable.get_UITextByID(222).Replace("****", name), window.HeroReviveString[4].Text);

        window.buttonUserevive.OnButtonRelease();
        Assert.True(window.buttonReviveFailure.gameObject.activeSelf);
        Assert.False(window.buttonRevived.gameObject.activeSelf);
        // The StringType value cast to int indexes the window's text array. The unpaid answer must
        // show the LackCoupon text, holding UI text 105, and keep the ItemMallFailure text hidden.
        Assert.True(window.HeroReviveString[(int)ChaData.StringType.LackCoupon].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(105), window.HeroReviveString[(int)ChaData.StringType.LackCoupon].Text);
        Assert.False(window.HeroReviveString[(int)ChaData.StringType.ItemMallFailure].gameObject.activeSelf);
        // Time stays frozen while the failure screen is up; only closing it puts the scale back to
        // 1.
        Assert.Equal(0f, Time.timeScale);

        window.buttonReviveFailure.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_HeroRevive));
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GUIHeroRevive.control);
        // After one second of play the knight is either destroyed, which makes Unity's null check
        // true, or left dead; the check accepts both.
        Run(1f);
        Assert.True(knight == null || knight.isDead);
        // Only the priest remains, and the stage keeps playing because a hero is left.
        Assert.Equal(ChaData.Job.Priest, Assert.Single(ChaData.charaControls).job);
        Assert.Equal(money, PlayerData.money);
        Assert.True(StateControl.isPlaying);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// The knight is the only hero here, so this also checks that reviving the last hero ends the
    /// wait for the answer and no game over follows.
    /// </summary>
    [Fact]
    public void APaidReviveBringsTheHeroBackWithFullHp()
    {
        StartBattle(0);
        PCControl knight = ChaData.charaControls[0];
        // A pending reload of 10 seconds lets the revive be seen to reset the skill to -1.
        knight.Skills[0].ReloadTimeNow = 10f;
        GUIHeroRevive window = Fall(knight);

        // Payment alone only shows the revived button; the knight stays dead until that button is
        // pressed.
        Paid(window.buttonUserevive.OnButtonRelease);
        Assert.True(window.buttonRevived.gameObject.activeSelf);
        Assert.False(window.buttonReviveFailure.gameObject.activeSelf);
        Assert.True(window.HeroReviveString[(int)ChaData.StringType.BornPoint].gameObject.activeSelf);
        Assert.True(knight.isDead);

        window.buttonRevived.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_HeroRevive));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(knight.isDead);
        Assert.Equal(knight.STA_MaxHp, knight.GAME_Hp);
        Assert.Equal(knight.GAME_MaxHp, knight.GAME_Hp);
        Assert.Equal(-1f, knight.Skills[0].ReloadTimeNow);      // its skills ready again
        // The health bar is found by the "(Clone)" suffix Unity gives an instantiated object, and
        // a green bar scale of 1 shows full health drawn.
        Assert.Equal(1f, knight.transform.Find("Effect" + EffectManager.Effect_HpBar + "(Clone)/GreenBar").localScale.x);
        // Right after the revive the hero is invincible and not under control. After 2.1 seconds
        // of play both states end and its AI is active again.
        Assert.True(knight.isInvincible && !knight.isControlable);
        Run(2.1f);
        Assert.True(!knight.isInvincible && knight.isControlable && knight.AI.isActive);
        // The last hero back: the stage goes on.
        Assert.Same(knight, Assert.Single(ChaData.charaControls));
        Assert.False(CharaControl.isWaitForRevive);
        Assert.True(StateControl.isPlaying);
        Assert.False(BattleScene.Shows(GUICamera.STATE_GameOver));
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// TurboChargingPoints shows all four offer buttons in the pause window. Every purchase here
    /// gets the default unpaid answer, so each offer must show UI text 105 in its failure slot and
    /// close on its failure or confirm button. Money, flags and cooldowns must be left as they
    /// were.
    /// </summary>
    [Fact]
    public void UnpaidOffersOfThePauseWindowGrantNothingAndSayThePurchaseFailed()
    {
        VersionControl.TurboChargingPoints = true;
        StartBattle(0, 9);
        PauseWindow pause = BuildPauseWindow();
        int money = PlayerData.money;
        SkillData skill = ChaData.charaControls[0].Skills[0];
        // A pending reload of 10 seconds would show as 5 if the failed purchase halved it anyway.
        skill.ReloadTimeNow = 10f;
        float reload = skill.ReloadTime;

        pause.button.OnButtonRelease();
        // One frame is run after the pause press before the window and the time scale are checked.
        UnityHost.Frame();
        Assert.True(BattleScene.Shows(GUICamera.STATE_Pause));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.halfCD.gameObject.activeSelf && pause.gold.gameObject.activeSelf && pause.doubleGold.gameObject.activeSelf && pause.god.gameObject.activeSelf);

        // Half cooldown.
        pause.halfCD.OnButtonRelease();
        // BattleScene.Window returns the window for a GUICamera state, cast here to the window
        // type that state holds.
        GUIColdTimeHalf cd = (GUIColdTimeHalf)BattleScene.Window(GUICamera.STATE_ColdTimeHalf);
        Assert.True(cd.buttonApply.gameObject.activeSelf);
        cd.buttonApply.OnButtonRelease();
        Assert.True(cd.buttonFailure.gameObject.activeSelf);
        Assert.False(cd.buttonCDTime.gameObject.activeSelf);
        Assert.True(cd.ColdTimeString[7].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(105), cd.ColdTimeString[7].Text);
        Assert.False(cd.ColdTimeString[6].gameObject.activeSelf);
        cd.buttonFailure.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_ColdTimeHalf));
        Assert.False(StateControl.UseColdTimeHalf);
        Assert.Equal(reload, skill.ReloadTime);
        Assert.Equal(10f, skill.ReloadTimeNow);
        // The half cooldown button's lock image is still active, so the failed purchase did not
        // unlock it.
        Assert.True(pause.halfCD.Coldtimehalfimglock.activeSelf);

        // The gold pack.
        pause.gold.OnButtonRelease();
        GUIExtraPauseCPBuyGold gold = (GUIExtraPauseCPBuyGold)BattleScene.Window(GUICamera.STATE_PauseExtraCP_BuyGold);
        gold.buttonexusebuygold.OnButtonRelease();
        Assert.True(gold.buttonexconfirmbuygold.gameObject.activeSelf);
        Assert.True(gold.ExCPBuyGoldString[6].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(105), gold.ExCPBuyGoldString[6].Text);
        Assert.False(gold.ExCPBuyGoldString[4].gameObject.activeSelf || gold.ExCPBuyGoldString[5].gameObject.activeSelf);
        gold.buttonexconfirmbuygold.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_PauseExtraCP_BuyGold));

        // Double gold.
        pause.doubleGold.OnButtonRelease();
        GUIExtraPauseCPDoubleGold doubleGold = (GUIExtraPauseCPDoubleGold)BattleScene.Window(GUICamera.STATE_PauseExtraCP_DoubleGold);
        doubleGold.buttonexusedoublegold.OnButtonRelease();
        Assert.True(doubleGold.buttonexconfirmdoublegold.gameObject.activeSelf);
        Assert.True(doubleGold.ExCPDoubleGoldString[6].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(105), doubleGold.ExCPDoubleGoldString[6].Text);
        Assert.False(doubleGold.ExCPDoubleGoldString[5].gameObject.activeSelf);
        doubleGold.buttonexconfirmdoublegold.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_PauseExtraCP_DoubleGold));

        // God mode.
        pause.god.OnButtonRelease();
        GUIExtraPauseCPUnLockGod god = (GUIExtraPauseCPUnLockGod)BattleScene.Window(GUICamera.STATE_PauseExtraCP_UnLockGod);
        god.buttonexuseunlockgod.OnButtonRelease();
        Assert.True(god.buttonexconfirmunlockgod.gameObject.activeSelf);
        Assert.True(god.ExCPUnlockGodString[6].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(105), god.ExCPUnlockGodString[6].Text);
        Assert.False(god.ExCPUnlockGodString[5].gameObject.activeSelf);
        god.buttonexconfirmunlockgod.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_PauseExtraCP_UnLockGod));

        // Across all four unpaid offers no gold was added and neither saved flag was set.
        Assert.Equal(money, PlayerData.money);
        Assert.False(PlayerData.GoldDoubleFlag || PlayerData.UnLockGodModeFlag);
        Assert.True(pause.doubleGold.Extradoublegoldimglock.activeSelf && pause.god.Extraunlockgodimglock.activeSelf);
        // Back to the battle.
        Assert.True(BattleScene.Shows(GUICamera.STATE_Pause));
        pause.button.OnButtonRelease();
        UnityHost.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(BattleScene.Shows(GUICamera.STATE_Pause));
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// Every purchase here is wrapped in Paid. The test also reopens the half cooldown and double
    /// gold offers to check they are not sold twice, then reloads the save to see what was kept.
    /// </summary>
    [Fact]
    public void PaidOffersOfThePauseWindowHalveCooldownsAddGoldAndSetTheSavedFlags()
    {
        VersionControl.TurboChargingPoints = true;
        StartBattle(0, 9);
        PauseWindow pause = BuildPauseWindow();
        int money = PlayerData.money;
        // The first skills of both heroes are kept, so the halving can be seen to reach every hero
        // and not only the leader.
        SkillData knightSkill = ChaData.charaControls[0].Skills[0], priestSkill = ChaData.charaControls[1].Skills[0];
        knightSkill.ReloadTimeNow = 10f;
        float knightReload = knightSkill.ReloadTime, priestReload = priestSkill.ReloadTime;
        pause.button.OnButtonRelease();
        UnityHost.Frame();

        // Half cooldown: granted on the confirm button.
        pause.halfCD.OnButtonRelease();
        GUIColdTimeHalf cd = (GUIColdTimeHalf)BattleScene.Window(GUICamera.STATE_ColdTimeHalf);
        Paid(cd.buttonApply.OnButtonRelease);
        Assert.True(cd.buttonCDTime.gameObject.activeSelf);
        Assert.False(cd.buttonFailure.gameObject.activeSelf);
        Assert.True(cd.ColdTimeString[3].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(229), cd.ColdTimeString[3].Text);
        cd.buttonCDTime.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_ColdTimeHalf));
        Assert.True(StateControl.UseColdTimeHalf);
        // Halving applies both to the full reload time, so R becomes R / 2, and to the time left:
        // the knight's 10 seconds become 5.
        Assert.Equal(knightReload / 2f, knightSkill.ReloadTime);
        Assert.Equal(5f, knightSkill.ReloadTimeNow);
        Assert.Equal(priestReload / 2f, priestSkill.ReloadTime);
        Assert.True(pause.halfCD.Coldtimehalfimgopen.activeSelf && !pause.halfCD.Coldtimehalfimglock.activeSelf);
        // Once halved, the window says so and offers nothing more.
        pause.halfCD.OnButtonRelease();
        Assert.True(cd.buttonAlready.gameObject.activeSelf && !cd.buttonApply.gameObject.activeSelf);
        Assert.True(cd.ColdTimeString[5].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(230), cd.ColdTimeString[5].Text);
        // Closing the already-bought screen must not halve the cooldown a second time.
        cd.buttonAlready.OnButtonRelease();
        Assert.Equal(knightReload / 2f, knightSkill.ReloadTime);

        // The gold pack: 3000 gold.
        pause.gold.OnButtonRelease();
        GUIExtraPauseCPBuyGold gold = (GUIExtraPauseCPBuyGold)BattleScene.Window(GUICamera.STATE_PauseExtraCP_BuyGold);
        Paid(gold.buttonexusebuygold.OnButtonRelease);
        // The pack adds its 3000 gold when the payment succeeds, before the confirm button is
        // pressed.
        Assert.Equal(money + 3000, PlayerData.money);
        Assert.True(gold.buttonexconfirmbuygold.gameObject.activeSelf && gold.ExCPBuyGoldString[5].gameObject.activeSelf);
        Assert.False(gold.ExCPBuyGoldString[6].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(250), gold.ExCPBuyGoldString[5].Text);
        gold.buttonexconfirmbuygold.OnButtonRelease();

        // Double gold.
        pause.doubleGold.OnButtonRelease();
        GUIExtraPauseCPDoubleGold doubleGold = (GUIExtraPauseCPDoubleGold)BattleScene.Window(GUICamera.STATE_PauseExtraCP_DoubleGold);
        Paid(doubleGold.buttonexusedoublegold.OnButtonRelease);
        Assert.True(PlayerData.GoldDoubleFlag);
        Assert.True(doubleGold.ExCPDoubleGoldString[5].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(216), doubleGold.ExCPDoubleGoldString[5].Text);
        // The double gold button's open image shows and its lock image hides right after payment,
        // before the confirm press.
        Assert.True(pause.doubleGold.Extradoublegoldimgopen.activeSelf && !pause.doubleGold.Extradoublegoldimglock.activeSelf);
        doubleGold.buttonexconfirmdoublegold.OnButtonRelease();
        // Bought: the window offers it no more.
        pause.doubleGold.OnButtonRelease();
        // On reopening, the use button is hidden and the confirm button only closes, with UI text
        // 217 in slot 3.
        Assert.True(doubleGold.buttonexconfirmdoublegold.gameObject.activeSelf && !doubleGold.buttonexusedoublegold.gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(217), doubleGold.ExCPDoubleGoldString[3].Text);
        doubleGold.buttonexconfirmdoublegold.OnButtonRelease();

        // God mode.
        pause.god.OnButtonRelease();
        GUIExtraPauseCPUnLockGod god = (GUIExtraPauseCPUnLockGod)BattleScene.Window(GUICamera.STATE_PauseExtraCP_UnLockGod);
        Paid(god.buttonexuseunlockgod.OnButtonRelease);
        Assert.True(PlayerData.UnLockGodModeFlag);
        Assert.True(god.ExCPUnlockGodString[5].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(219), god.ExCPUnlockGodString[5].Text);
        Assert.True(pause.god.Extraunlockgodimgopen.activeSelf);
        god.buttonexconfirmunlockgod.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_PauseExtraCP_UnLockGod));
        // Unlike the earlier resume, no frame is run here; the time scale is already 1 right after
        // the pause button is pressed.
        pause.button.OnButtonRelease();
        Assert.Equal(1f, Time.timeScale);

        // Saved.
        Assert.Empty(UnityHost.Errors);
        // Reading slot 1 again after Restart and Boot reloads the player, so the gold and both
        // flags checked below must have been saved by the purchases.
        Restart();
        Boot();
        PlayerData.ReadFileSaveString(1);
        Assert.Equal(money + 3000, PlayerData.money);
        Assert.True(PlayerData.GoldDoubleFlag && PlayerData.UnLockGodModeFlag);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// With ShowTordaVexVersion the half cooldown is bought with gold rather than through billing.
    /// The price is 2500: at 2499 it is refused, and at 2600 it is taken, leaving 100.
    /// </summary>
    [Fact]
    public void TheTordaVexHalfCooldownSpends2500GoldAndIsRefusedWhenTheGoldIsShort()
    {
        VersionControl.ShowTordaVexVersion = true;
        StartBattle(0);
        PauseWindow pause = BuildPauseWindow();
        SkillData skill = ChaData.charaControls[0].Skills[0];
        float reload = skill.ReloadTime;
        // The window is fetched before the pause opens and then used for both attempts below.
        GUIColdTimeHalf cd = (GUIColdTimeHalf)BattleScene.Window(GUICamera.STATE_ColdTimeHalf);
        pause.button.OnButtonRelease();
        UnityHost.Frame();
        Assert.False(pause.gold.gameObject.activeSelf || pause.doubleGold.gameObject.activeSelf || pause.god.gameObject.activeSelf); // not the TurboChargingPoints version

        // 2499 gold: refused.
        PlayerData.money = 2499;
        pause.halfCD.OnButtonRelease();
        Assert.Equal(TextTable.get_UITextByID(245), cd.ColdTimeString[3].Text);
        cd.buttonApply.OnButtonRelease();
        // At 2499 the apply press shows the coin-not-enough screen with UI text 206 in slot 8, and
        // hides both the apply and confirm buttons.
        Assert.True(cd.buttonCoinNoEnough.gameObject.activeSelf);
        Assert.False(cd.buttonCDTime.gameObject.activeSelf || cd.buttonApply.gameObject.activeSelf);
        Assert.True(cd.ColdTimeString[8].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(206), cd.ColdTimeString[8].Text);
        cd.buttonCoinNoEnough.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_ColdTimeHalf));
        Assert.Equal(2499, PlayerData.money);
        Assert.False(StateControl.UseColdTimeHalf);
        Assert.Equal(reload, skill.ReloadTime);

        // 2600 gold: the confirm button, no purchase; confirmed, 2500 spent and cooldowns halved.
        PlayerData.money = 2600;
        pause.halfCD.OnButtonRelease();
        Assert.False(cd.buttonCoinNoEnough.gameObject.activeSelf);
        cd.buttonApply.OnButtonRelease();
        Assert.True(cd.buttonCDTime.gameObject.activeSelf);
        // 2600 − 2500 leaves the 100 checked after the confirm press.
        Assert.Equal(2600, PlayerData.money);
        cd.buttonCDTime.OnButtonRelease();
        Assert.Equal(100, PlayerData.money);
        Assert.True(StateControl.UseColdTimeHalf);
        Assert.Equal(reload / 2f, skill.ReloadTime);
        Assert.False(BattleScene.Shows(GUICamera.STATE_ColdTimeHalf));
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// Pressing cancel on the revive window turns it into one extra offer, drawn at random.
    /// NextRandom makes Range(0, 3) give 1, double gold, at the first fall, and Range(0, 2) give 1,
    /// god mode, at the last. The hero is never revived by these offers.
    /// </summary>
    [Fact]
    public void TheReviveWindowsExtraOfferFailsUnpaidAndGrantsWhenPaidAndTheHeroStaysDead()
    {
        VersionControl.TurboChargingPoints = true;
        StartBattle(0, 9);
        PCControl knight = ChaData.charaControls[0], priest = ChaData.charaControls[1];

        // The knight falls, the revive is turned down: an offer instead, double gold (one of three with two heroes); unpaid.
        GUIHeroRevive window = Fall(knight);
        // The seed is set just before the cancel press, because that press makes the draw the seed
        // was chosen for.
        NextRandom(3, 1);
        window.buttonCancel.OnButtonRelease();
        // useCPNum is static on GUIHeroRevive and holds the drawn offer.
        Assert.Equal(ExtraCPAbility.DoubleGold, GUIHeroRevive.useCPNum);
        Assert.True(window.buttonExtraCPuse.gameObject.activeSelf && window.buttonExtraCPcancel.gameObject.activeSelf);
        Assert.False(window.buttonUserevive.gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(215), window.HeroReviveString[8].Text);
        window.buttonExtraCPuse.OnButtonRelease();
        Assert.True(window.buttonExtraCPFailure.gameObject.activeSelf);
        Assert.False(window.buttonExtraCPConfirm.gameObject.activeSelf);
        // Unpaid, the extra offer shows UI text 105 in slot 6, like the pause offers, and leaves
        // the flag unset.
        Assert.True(window.HeroReviveString[6].gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(105), window.HeroReviveString[6].Text);
        Assert.False(PlayerData.GoldDoubleFlag);
        window.buttonExtraCPFailure.OnButtonRelease();
        Assert.False(BattleScene.Shows(GUICamera.STATE_HeroRevive));
        Assert.Equal(1f, Time.timeScale);
        // Turning down the revive does not bring the knight back: it is dead or destroyed, and
        // only the priest is left.
        Assert.True(knight == null || knight.isDead);
        Assert.Same(priest, Assert.Single(ChaData.charaControls));

        // The last hero falls: god mode (one of two with one hero); paid.
        Run(0.5f);
        window = Fall(priest);
        NextRandom(2, 1);
        window.buttonCancel.OnButtonRelease();
        Assert.Equal(ExtraCPAbility.UnLockGoldMode, GUIHeroRevive.useCPNum);
        // When paid, god mode is granted at once and UI text 219 shows in slot 8; the confirm
        // button only closes the window.
        Paid(window.buttonExtraCPuse.OnButtonRelease);
        Assert.True(window.buttonExtraCPConfirm.gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(219), window.HeroReviveString[8].Text);
        Assert.True(PlayerData.UnLockGodModeFlag);
        window.buttonExtraCPConfirm.OnButtonRelease();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(priest.isDead);
        // With the last hero dead and not revived, the game over window must show within the limit
        // of 90 given to RunUntil.
        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_GameOver), 90));

        Assert.Empty(UnityHost.Errors);
        Restart();
        Boot();
        PlayerData.ReadFileSaveString(1);
        // After the reload only the paid god mode flag is kept, and the unpaid double gold stays
        // off.
        Assert.True(PlayerData.UnLockGodModeFlag);
        Assert.False(PlayerData.GoldDoubleFlag);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// With both switches on and GoldDoubleFlag already set, two extra offers remain, so Range(0,
    /// 2) giving 0 picks the half cooldown. It is priced in gold: refused at 2499, and 2500 taken
    /// at 2600.
    /// </summary>
    [Fact]
    public void TheReviveWindowsTordaVexHalfCooldownSpends2500GoldAndIsRefusedWhenShort()
    {
        VersionControl.TurboChargingPoints = VersionControl.ShowTordaVexVersion = true;
        StartBattle(0, 9, 2);
        PlayerData.GoldDoubleFlag = true;     // with two heroes or more: half cooldown or gold pack
        PCControl knight = ChaData.charaControls[0], priest = ChaData.charaControls[1], archer = ChaData.charaControls[2];
        // The archer's reload is measured because the archer is the one hero alive through both
        // falls.
        float reload = archer.Skills[0].ReloadTime;

        // 2499 gold: refused.
        PlayerData.money = 2499;
        GUIHeroRevive window = Fall(knight);
        NextRandom(2, 0);
        window.buttonCancel.OnButtonRelease();
        Assert.Equal(ExtraCPAbility.ColdTimeHalf, GUIHeroRevive.useCPNum);
        window.buttonExtraCPuse.OnButtonRelease();
        Assert.True(window.buttonExtraCPFailure.gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(206), window.HeroReviveString[6].Text);
        // Refused, the gold stays at 2499, UI text 206 shows in slot 6, and no cooldown is halved.
        Assert.Equal(2499, PlayerData.money);
        Assert.False(StateControl.UseColdTimeHalf);
        Assert.Equal(reload, archer.Skills[0].ReloadTime);
        window.buttonExtraCPFailure.OnButtonRelease();
        Assert.Equal(1f, Time.timeScale);

        // 2600 gold: 2500 spent, the heroes' cooldowns halved.
        PlayerData.money = 2600;
        Run(0.5f);
        window = Fall(priest);
        NextRandom(2, 0);
        window.buttonCancel.OnButtonRelease();
        window.buttonExtraCPuse.OnButtonRelease();
        Assert.True(window.buttonExtraCPConfirm.gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(229), window.HeroReviveString[8].Text);
        // In the revive window the 2500 are taken on the use press itself, before the confirm
        // button. In the pause window they are taken on the confirm press.
        Assert.Equal(100, PlayerData.money);
        Assert.True(StateControl.UseColdTimeHalf);
        Assert.Equal(reload / 2f, archer.Skills[0].ReloadTime);
        window.buttonExtraCPConfirm.OnButtonRelease();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(priest.isDead);
        Assert.Same(archer, Assert.Single(ChaData.charaControls));
        Assert.Equal(100, PlayerData.money);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// The knight and the priest take lethal hits in the same step as the last monster dies, so two
    /// revive questions and a win are pending at once. The win must wait until both questions are
    /// answered, one window at a time.
    /// </summary>
    [Fact]
    public void HeroesFallingTogetherAreOfferedTheirRevivesInTurnAndTheWinWaitsForTheAnswers()
    {
        StartBattle(0, 9, 2);
        PCControl knight = ChaData.charaControls[0], priest = ChaData.charaControls[1], archer = ChaData.charaControls[2];
        EnemyControl monster = BattleScene.Monsters()[0];
        // As in Fall, each Hit call deals 99999 to the object it is called on; the last one kills
        // the monster.
        knight.Hit(monster, 99999f, 0f, Vector3.zero, false, 2f);
        priest.Hit(monster, 99999f, 0f, Vector3.zero, false, 2f);
        monster.Hit(archer, 99999f, 0f, Vector3.zero, false, 2f);  // the area is won meanwhile

        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_HeroRevive), 90));
        GUIHeroRevive window = (GUIHeroRevive)BattleScene.Window(GUICamera.STATE_HeroRevive);
        // The first window is the knight's, and its paid revive must bring the knight back before
        // the next window opens.
        Assert.Same(knight, GUIHeroRevive.control);
        Paid(window.buttonUserevive.OnButtonRelease);
        window.buttonRevived.OnButtonRelease();
        Assert.False(knight.isDead);

        // The priest's offer comes next, with the window reset.
        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_HeroRevive), 10));
        Assert.Same(priest, GUIHeroRevive.control);
        // The second window freezes the game again, and its buttons are back to the use and cancel
        // pair.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(window.buttonUserevive.gameObject.activeSelf && window.buttonCancel.gameObject.activeSelf);
        Assert.False(window.buttonRevived.gameObject.activeSelf);
        Assert.Equal(TextTable.get_UITextByID(221).Replace("****", TextTable.get_CharacterTextByID(GoodGuyTable.get_GoodGuy(9).nameID)), window.HeroReviveString[2].Text);
        // The stage clear window stays hidden while the priest's answer is pending.
        Assert.False(BattleScene.Shows(GUICamera.STATE_GameClear));
        window.buttonUserevive.OnButtonRelease();
        // Unpaid, the priest's revive fails, and closing the failure screen leaves the priest
        // dead.
        window.buttonReviveFailure.OnButtonRelease();

        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_GameClear), 200));
        // charaControls keeps the survivors in team order with the priest removed from between
        // them, and the revived knight still has full health.
        Assert.Equal(new[] { knight, archer }, ChaData.charaControls);
        Assert.Equal(knight.STA_MaxHp, knight.GAME_Hp);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// A cancelled payment differs from an unpaid one: the offer window closes right after the use
    /// press with no failure screen, and the pause window stays open.
    /// </summary>
    [Fact]
    public void CancelledOffersOfThePauseWindowCloseAtOnceAndGrantNothing()
    {
        VersionControl.TurboChargingPoints = true;
        StartBattle(0);
        PauseWindow pause = BuildPauseWindow();
        int money = PlayerData.money;
        pause.button.OnButtonRelease();
        UnityHost.Frame();

        pause.gold.OnButtonRelease();
        // Answer sets the cancelled answer only for this press and then restores the unpaid one.
        Answer(IABAnswer.Cancelled, ((GUIExtraPauseCPBuyGold)BattleScene.Window(GUICamera.STATE_PauseExtraCP_BuyGold)).buttonexusebuygold.OnButtonRelease);
        Assert.False(BattleScene.Shows(GUICamera.STATE_PauseExtraCP_BuyGold));
        pause.doubleGold.OnButtonRelease();
        Answer(IABAnswer.Cancelled, ((GUIExtraPauseCPDoubleGold)BattleScene.Window(GUICamera.STATE_PauseExtraCP_DoubleGold)).buttonexusedoublegold.OnButtonRelease);
        Assert.False(BattleScene.Shows(GUICamera.STATE_PauseExtraCP_DoubleGold));
        pause.god.OnButtonRelease();
        Answer(IABAnswer.Cancelled, ((GUIExtraPauseCPUnLockGod)BattleScene.Window(GUICamera.STATE_PauseExtraCP_UnLockGod)).buttonexuseunlockgod.OnButtonRelease);
        Assert.False(BattleScene.Shows(GUICamera.STATE_PauseExtraCP_UnLockGod));
        Assert.True(BattleScene.Shows(GUICamera.STATE_Pause));
        Assert.Equal(money, PlayerData.money);
        Assert.False(PlayerData.GoldDoubleFlag || PlayerData.UnLockGodModeFlag);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// With UseMuneris, MoneyPackageLevel chooses the pack and a purchase raises the level. From
    /// level 0 the pack is 216000 gold, sold as MoneyPoint0, and the level becomes 1. From 1 it is
    /// 1040000, sold as MoneyPoint7, and the level becomes 2. From 4 it is 24000000, sold as
    /// MoneyPoint10, and the level stays 4.
    /// </summary>
    [Fact]
    public void InTheMunerisVersionEachGoldPackBoughtInBattleIsTheNextLargerOne()
    {
        VersionControl.TurboChargingPoints = VersionControl.UseMuneris = true;
        StartBattle(0);
        PauseWindow pause = BuildPauseWindow();
        GUIExtraPauseCPBuyGold gold = (GUIExtraPauseCPBuyGold)BattleScene.Window(GUICamera.STATE_PauseExtraCP_BuyGold);
        List<string> products = new List<string>();
        Action<string> bought = products.Add;
        // The handler records each product id that succeeds. It is removed in finally, so it goes
        // even when an assertion throws.
        IABBindingFactory.BindingClass.purchaseSucceededEvent += bought;
        try
        {
            PlayerData.money = 1000;
            pause.button.OnButtonRelease();
            UnityHost.Frame();
            int[] levels = { 0, 1, 4 }, after = { 1, 2, 4 }, golds = { 216000, 1040000, 24000000 }, texts = { 264, 265, 268 };
            int total = 0;
            for (int i = 0; i < levels.Length; i++)
            {
                // Setting the level before each press chooses the pack; the third round moves the
                // level from 2 to 4.
                PlayerData.MoneyPackageLevel = levels[i];
                pause.gold.OnButtonRelease();
                Paid(gold.buttonexusebuygold.OnButtonRelease);
                // Traced from 1000: after the first pack the money is 1000 + 216000 + 500 =
                // 217500. The total then grows to 1256000, giving 1257500, and then to 25256000,
                // giving 25257500.
                total += golds[i];
                Assert.Equal(1000 + total + 500, PlayerData.money); // and the 500 of achievement 10004 (10000 gold earned)
                // ForPackageMoney sums only the pack gold, without the 500.
                Assert.Equal(total, PlayerData.ForPackageMoney);
                Assert.Equal(after[i], PlayerData.MoneyPackageLevel);
                Assert.Equal(TextTable.get_UITextByID(texts[i]), gold.ExCPBuyGoldString[5].Text);
                gold.buttonexconfirmbuygold.OnButtonRelease();
            }
            Assert.Equal(new[] { "MoneyPoint0", "MoneyPoint7", "MoneyPoint10" }, products);
        }
        finally { IABBindingFactory.BindingClass.purchaseSucceededEvent -= bought; }
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// With UsePictureVer the revive window shows a picture panel whose buttons replace use and
    /// cancel. buttonUserevivepicture buys the revive and buttonNewClose turns it down. The extra
    /// offer then uses its own picture buttons.
    /// </summary>
    [Fact]
    public void InThePictureVersionTheReviveWindowsPictureButtonsBuyTheReviveAndTheGoldPack()
    {
        VersionControl.UsePictureVer = VersionControl.TurboChargingPoints = true;
        StartBattle(0, 9);
        PCControl knight = ChaData.charaControls[0], priest = ChaData.charaControls[1];
        int money = PlayerData.money;

        // The knight: the picture revive button, paid.
        GUIHeroRevive window = Fall(knight);
        Assert.True(window.ChargingPointsPicture.activeSelf && window.buttonUserevivepicture.gameObject.activeSelf && window.buttonNewClose.gameObject.activeSelf);
        Assert.False(window.buttonUserevive.gameObject.activeSelf || window.buttonCancel.gameObject.activeSelf);
        Paid(window.buttonUserevivepicture.OnButtonRelease);
        // Paying hides the picture panel and shows the usual revived button.
        Assert.False(window.ChargingPointsPicture.activeSelf);
        Assert.True(window.buttonRevived.gameObject.activeSelf);
        window.buttonRevived.OnButtonRelease();
        Assert.False(knight.isDead);
        Assert.Equal(1f, Time.timeScale);

        // The priest: closed, an offer instead, the gold pack (one of three with two heroes); paid.
        Run(0.5f);
        window = Fall(priest);
        // The seed is set right before the close press, which makes the draw; Range(0, 3) giving 2
        // is the gold pack.
        NextRandom(3, 2);
        window.buttonNewClose.OnButtonRelease();
        Assert.Equal(ExtraCPAbility.BuyGold, GUIHeroRevive.useCPNum);
        Assert.True(window.ChargingPointsPicture.activeSelf && window.buttonECPusePicture.gameObject.activeSelf && window.buttonECPcancelPicture.gameObject.activeSelf);
        // The offer text, UI text 260, is in slot 9. The text shown after paying, UI text 250, is
        // in slot 8 as in the plain window.
        Assert.Equal(TextTable.get_UITextByID(260), window.HeroReviveString[9].Text);
        Paid(window.buttonECPusePicture.OnButtonRelease);
        Assert.True(window.buttonExtraCPConfirm.gameObject.activeSelf);
        Assert.Equal(money + 3000, PlayerData.money);
        Assert.Equal(TextTable.get_UITextByID(250), window.HeroReviveString[8].Text);
        window.buttonExtraCPConfirm.OnButtonRelease();
        Assert.True(priest.isDead);
        Assert.Same(knight, Assert.Single(ChaData.charaControls));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// Turning off Ver_HeroRevive, Ver_ColdTimeHalf and Ver_DoubleGold hides the half cooldown and
    /// double gold buttons in the pause window and leaves the gold pack and god mode. Without
    /// revives, a fallen hero gets no window.
    /// </summary>
    [Fact]
    public void VersionSwitchesDecideWhichPurchasesTheBattleOffers()
    {
        VersionControl.Ver_HeroRevive = VersionControl.Ver_ColdTimeHalf = VersionControl.Ver_DoubleGold = false;
        VersionControl.TurboChargingPoints = true;
        StartBattle(0, 9);
        PauseWindow pause = BuildPauseWindow();
        pause.button.OnButtonRelease();
        UnityHost.Frame();
        Assert.False(pause.halfCD.gameObject.activeSelf || pause.doubleGold.gameObject.activeSelf);
        Assert.True(pause.gold.gameObject.activeSelf && pause.god.gameObject.activeSelf);
        pause.button.OnButtonRelease();

        // No revive: the hero is gone at once.
        PCControl knight = ChaData.charaControls[0];
        knight.Hit(BattleScene.Monsters()[0], 99999f, 0f, Vector3.zero, false, 2f);
        // The knight has left charaControls within the Hit call itself, before any frame is run.
        Assert.Single(ChaData.charaControls);
        // After three seconds of play no revive window has opened, time runs at 1 and the stage is
        // still playing.
        Run(3f);
        Assert.False(BattleScene.Shows(GUICamera.STATE_HeroRevive));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(StateControl.isPlaying);
        Assert.Empty(UnityHost.Errors);
    }

    // ---------------------------------------------------------------- helpers

    /// <summary>A battle on a new save (slot 1) with these heroes (by default one area, a monster far off).</summary>
    static void StartBattle(params int[] heroes)
    {
        // A call with hero numbers only, such as StartBattle(0, 9, 2), binds to this overload,
        // since the other needs the heroes as an array.
        StartBattle(heroes, new BattleScene.Area(new BattleScene.Spawn(1001, 1, 12f) { bornCD = -1f }));
    }

    /// <summary>
    /// The heroes come as an array so that the areas can follow as params; each call starts from a
    /// fresh boot and the save in slot 1.
    /// </summary>
    static void StartBattle(int[] heroes, params BattleScene.Area[] areas)
    {
        Boot();
        PlayerData.ReadFileSaveString(1);
        // The step is set after the save is read, so the battle sees others whatever slot 1 held.
        PlayerData.gameProcessStep = PlayerData.GameProcessStep.others;
        BattleScene.Party(heroes);
        BattleScene.Start(areas);
    }

    /// <summary>The hero falls; the revive window it opens.</summary>
    static GUIHeroRevive Fall(PCControl hero)
    {
        // The first monster deals 99999, which the next line asserts is enough to kill the hero.
        hero.Hit(BattleScene.Monsters()[0], 99999f, 0f, Vector3.zero, false, 2f);
        Assert.True(hero.isDead);
        // RunUntil runs the engine until the revive window shows or its limit of 90 is reached,
        // and returns whether it showed; the window must also have frozen time.
        Assert.True(UnityHost.RunUntil(() => BattleScene.Shows(GUICamera.STATE_HeroRevive), 90));
        Assert.Equal(0f, Time.timeScale);
        return (GUIHeroRevive)BattleScene.Window(GUICamera.STATE_HeroRevive);
    }

    /// <summary>The pause button (on the battle GUI) and the pause window's buttons that open its offers.</summary>
    class PauseWindow
    {
        public ButtonPause button;
        public ButtonColdTimeHalf halfCD;
        public ButtonPauseExtraBuyGold gold;
        public ButtonPauseExtraDoubleGold doubleGold;
        public ButtonPauseExtraUnLockGod god;
    }

    /// <summary>Puts the pause button on the battle GUI and the offers' buttons (with their images) in the pause window, linked to the offers' windows.</summary>
    static PauseWindow BuildPauseWindow()
    {
        // The pause button is added to the first of the normal icons' buttons, and the offers'
        // buttons are new objects under the pause window.
        Transform window = BattleScene.Window(GUICamera.STATE_Pause).transform;
        PauseWindow pause = new PauseWindow
        {
            button = ((GUINormalIcons)BattleScene.Window(GUICamera.STATE_Gui)).GUIButtons[0].gameObject.AddComponent<ButtonPause>(),
            halfCD = Part<ButtonColdTimeHalf>(window),
            gold = Part<ButtonPauseExtraBuyGold>(window),
            doubleGold = Part<ButtonPauseExtraDoubleGold>(window),
            god = Part<ButtonPauseExtraUnLockGod>(window),
        };
        ((GUIColdTimeHalf)BattleScene.Window(GUICamera.STATE_ColdTimeHalf)).buttonCDTime.BCTH = pause.halfCD;
        ((GUIExtraPauseCPDoubleGold)BattleScene.Window(GUICamera.STATE_PauseExtraCP_DoubleGold)).buttonexconfirmdoublegold.extradoublegold = pause.doubleGold;
        ((GUIExtraPauseCPUnLockGod)BattleScene.Window(GUICamera.STATE_PauseExtraCP_UnLockGod)).buttonexconfirmunlockgod.extraunlockgod = pause.god;
        return pause;
    }

    /// <summary>A button under this parent, each of its GameObject fields (its images) an object under it.</summary>
    static T Part<T>(Transform parent) where T : Component
    {
        // The object is named after the type. Each public GameObject field then gets a child named
        // after that field, so code that shows or hides a button's images, such as
        // Coldtimehalfimglock, finds an object instead of null.
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.parent = parent;
        T part = go.AddComponent<T>();
        foreach (System.Reflection.FieldInfo f in typeof(T).GetFields())
            if (f.FieldType == typeof(GameObject))
            {
                GameObject child = new GameObject(f.Name);
                child.transform.parent = go.transform;
                f.SetValue(part, child);
            }
        return part;
    }

    /// <summary>The engine's random numbers seeded so that the next Random.Range(0, max) is this value.</summary>
    static void NextRandom(int max, int value)
    {
        // Seeds are tried from 1 upward, each try setting the seed and drawing once. The first
        // seed whose draw equals the value is set again, so the game's next Range(0, max) call
        // repeats that draw, provided no other draw comes first. Since int Range excludes max, the
        // value must lie between 0 and max − 1, or the loop never ends. For example, NextRandom(2,
        // 1) stops at the first seed whose draw is 1.
        int seed = 0;
        do UnityEngine.Random.seed = ++seed; while (UnityEngine.Random.Range(0, max) != value);
        UnityEngine.Random.seed = seed;
    }

    /// <summary>The player answers this purchase so (the billing stand-in answers that, then unpaid again).</summary>
    static void Answer(IABAnswer answer, Action purchase)
    {
        // The finally restores Unpaid even when the press throws. Each answer thus holds for the
        // one press it wraps, and every press outside Paid or Answer is unpaid.
        IABBinding.answerForTest = answer;
        try { purchase(); }
        finally { IABBinding.answerForTest = IABAnswer.Unpaid; }
    }

    /// <summary>The player pays for what this does (the billing stand-in answers paid, then unpaid again).</summary>
    static void Paid(Action purchase)
    {
        // Paid is Answer with the paid answer; every purchase the tests expect to succeed goes
        // through it.
        Answer(IABAnswer.Paid, purchase);
    }
}
