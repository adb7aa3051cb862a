/*
 * Buttons for the hero revive window's extra offer. ButtonExtraCPuse picks one offer at random,
 * stores it in the shared GUIHeroRevive.useCPNum and sets its texts. Pressing it calls
 * ButtonExtraCPConfirm.WaitPaidExtraCP, which hides the offer and then does one of two things: it
 * pays in game money and applies the reward at once through showActive, or it starts a purchase
 * through FeedBackReceiver. ButtonExtraCPFailure shows the failure text. The confirm, failure and
 * cancel buttons all close the window the same way. The four ButtonExUse classes only pass a
 * release on to a confirm component.
 */
using System;
using UnityEngine;

public class ButtonExUseDoubleGold : MonoBehaviour
{
    /// <summary>
    /// Passes the release to the linked ButtonExConfirmDoubleGold. The picture variant and the two
    /// unlock variants below do the same with their own confirm components.
    /// </summary>
    public void OnButtonRelease()
    {
        this.exconfirmdoublegold.WaitDoubleGoldMessage();
    }

    public ButtonExConfirmDoubleGold exconfirmdoublegold;
}

public class ButtonExUseDoubleGoldPicture : MonoBehaviour
{
    public void OnButtonRelease()
    {
        this.exconfirmdoublegold.WaitDoubleGoldMessage();
    }

    public ButtonExConfirmDoubleGold exconfirmdoublegold;
}

public class ButtonExUseUnLockGod : MonoBehaviour
{
    public void OnButtonRelease()
    {
        this.exconfirmunlockgod.WaitUnLockGodMessage();
    }

    public ButtonExConfirmUnLockGod exconfirmunlockgod;
}

public class ButtonExUseUnLockGodPicture : MonoBehaviour
{
    public void OnButtonRelease()
    {
        this.exconfirmunlockgod.WaitUnLockGodMessage();
    }

    public ButtonExConfirmUnLockGod exconfirmunlockgod;
}

public class ButtonExtraCPConfirm : MonoBehaviour
{
    public void OnButtonRelease()
    {
        // This closes the window. NecessarilyDeath must run before control is set to null on the
        // last line. The time scale saved in GUIHeroRevive.ReviveTimeScale is restored.
        // ButtonExtraCPFailure.CharDeadAndUIClose and ButtonExtraCPcancel use the same steps.
        GUIHeroRevive.control.NecessarilyDeath(true);
        Time.timeScale = GUIHeroRevive.ReviveTimeScale;
        GUICamera.DisableGUI(9);
        GUIHeroRevive.control = null;
    }

    private void OnEnable()
    {
        // Records the most recently enabled confirm button. Nothing clears it on disable, so it
        // stays reachable after WaitPaidExtraCP hides this object.
        ButtonExtraCPConfirm.instance = this;
    }

    public void WaitPaidExtraCP()
    {
        // Hides this button, the use and cancel buttons and several texts, and shows
        // HeroReviveString[5]. Both showActive and ExtraCPFailure hide that text again.
        base.gameObject.SetActive(false);
        this.heroRevive.buttonExtraCPuse.gameObject.SetActive(false);
        this.heroRevive.buttonExtraCPcancel.gameObject.SetActive(false);
        this.heroRevive.HeroReviveString[0].gameObject.SetActive(false);
        this.heroRevive.HeroReviveString[1].gameObject.SetActive(false);
        this.heroRevive.HeroReviveString[5].gameObject.SetActive(true);
        this.heroRevive.HeroReviveString[8].gameObject.SetActive(false);
        // The picture version also hides its picture buttons and the charging points, and resizes
        // the back panel.
        if (VersionControl.UsePictureVer)
        {
            this.heroRevive.buttonECPusePicture.gameObject.SetActive(false);
            this.heroRevive.buttonECPcancelPicture.gameObject.SetActive(false);
            this.heroRevive.ChargingPointsPicture.SetActive(false);
            this.heroRevive.HeroReviveString[7].gameObject.SetActive(true);
            this.heroRevive.HeroReviveString[9].gameObject.SetActive(false);
            this.heroRevive.HeroReviveBack.transform.localScale = new Vector3(10f, 1f, 6.4f);
        }
        // Only this offer can be paid in game money, and only when ShowTordaVexVersion is set.
        // With 3000, money drops to 500 and showActive applies the reward at once. With 2499,
        // nothing is spent and the failure panel shows text 206. Every other path only starts a
        // purchase through PurchaseMoneyPoint and applies no reward here.
        if (GUIHeroRevive.useCPNum == ExtraCPAbility.ColdTimeHalf)
        {
            if (VersionControl.ShowTordaVexVersion)
            {
                if (PlayerData.money >= 2500)
                {
                    PlayerData.money -= 2500;
                    this.showActive();
                }
                else
                {
                    this.heroRevive.HeroReviveString[6].Text = TextTable.get_UITextByID(206);
                    this.heroRevive.buttonExtraCPFailure.ExtraCPFailure();
                }
            }
            else
            {
                FeedBackReceiver.instance.PurchaseMoneyPoint(2, false);
            }
        }
        else if (GUIHeroRevive.useCPNum == ExtraCPAbility.DoubleGold)
        {
            FeedBackReceiver.instance.PurchaseMoneyPoint(4, false);
        }
        else if (GUIHeroRevive.useCPNum == ExtraCPAbility.BuyGold)
        {
            if (VersionControl.UseMuneris)
            {
                // The purchase index follows MoneyPackageLevel: level 0 uses index 0, and levels 1
                // to 4 use indexes 7 to 10. Any other level starts no purchase.
                switch (PlayerData.MoneyPackageLevel)
                {
                    case 0:
                        FeedBackReceiver.instance.PurchaseMoneyPoint(0, false);
                        break;
                    case 1:
                        FeedBackReceiver.instance.PurchaseMoneyPoint(7, false);
                        break;
                    case 2:
                        FeedBackReceiver.instance.PurchaseMoneyPoint(8, false);
                        break;
                    case 3:
                        FeedBackReceiver.instance.PurchaseMoneyPoint(9, false);
                        break;
                    case 4:
                        FeedBackReceiver.instance.PurchaseMoneyPoint(10, false);
                        break;
                }
            }
            else
            {
                FeedBackReceiver.instance.PurchaseMoneyPoint(0, false);
            }
        }
        else if (GUIHeroRevive.useCPNum == ExtraCPAbility.UnLockGoldMode)
        {
            FeedBackReceiver.instance.PurchaseMoneyPoint(5, false);
        }
    }

    /// <summary>
    /// Applies the offer stored in useCPNum and writes its result text into HeroReviveString[8]. It
    /// also re-enables this object. Every reward except ColdTimeHalf is saved at once through
    /// SavePlayerData.
    /// </summary>
    public void showActive()
    {
        base.gameObject.SetActive(true);
        this.heroRevive.HeroReviveString[3].gameObject.SetActive(true);
        this.heroRevive.HeroReviveString[5].gameObject.SetActive(false);
        this.heroRevive.HeroReviveString[8].gameObject.SetActive(true);
        if (GUIHeroRevive.useCPNum == ExtraCPAbility.ColdTimeHalf)
        {
            this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(229);
            StateControl.setPlayerSkillColdTime();
        }
        else if (GUIHeroRevive.useCPNum == ExtraCPAbility.DoubleGold)
        {
            this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(216);
            PlayerData.GoldDoubleFlag = true;
            PlayerData.SavePlayerData();
        }
        else if (GUIHeroRevive.useCPNum == ExtraCPAbility.BuyGold)
        {
            if (VersionControl.UseMuneris)
            {
                // Each level adds its sum to both money and ForPackageMoney, then moves up one
                // level. For example, level 2 adds 2800000 and becomes 3. Level 4 stays at 4, so
                // every later purchase grants 24000000 again.
                switch (PlayerData.MoneyPackageLevel)
                {
                    case 0:
                        this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(264);
                        PlayerData.money += 216000;
                        PlayerData.ForPackageMoney += 216000;
                        PlayerData.MoneyPackageLevel = 1;
                        break;
                    case 1:
                        this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(265);
                        PlayerData.money += 1040000;
                        PlayerData.ForPackageMoney += 1040000;
                        PlayerData.MoneyPackageLevel = 2;
                        break;
                    case 2:
                        this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(266);
                        PlayerData.money += 2800000;
                        PlayerData.ForPackageMoney += 2800000;
                        PlayerData.MoneyPackageLevel = 3;
                        break;
                    case 3:
                        this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(267);
                        PlayerData.money += 9000000;
                        PlayerData.ForPackageMoney += 9000000;
                        PlayerData.MoneyPackageLevel = 4;
                        break;
                    case 4:
                        this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(268);
                        PlayerData.money += 24000000;
                        PlayerData.ForPackageMoney += 24000000;
                        break;
                }
            }
            else
            {
                // Without UseMuneris, the reward is a fixed 3000 and MoneyPackageLevel doesn't
                // change.
                this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(250);
                PlayerData.money += 3000;
            }
            PlayerData.SavePlayerData();
        }
        else if (GUIHeroRevive.useCPNum == ExtraCPAbility.UnLockGoldMode)
        {
            this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(219);
            PlayerData.UnLockGodModeFlag = true;
            PlayerData.SavePlayerData();
        }
    }

    public GUIHeroRevive heroRevive;
    public static ButtonExtraCPConfirm instance = null;
}

public class ButtonExtraCPFailure : MonoBehaviour
{
    private void OnEnable()
    {
        ButtonExtraCPFailure.instance = this;
    }

    /// <summary>
    /// Opens the failure panel: it shows texts 3 and 6 and hides 5. The window stays open until
    /// this button is released, which closes it through CharDeadAndUIClose.
    /// </summary>
    public void ExtraCPFailure()
    {
        base.gameObject.SetActive(true);
        this.heroRevive.HeroReviveString[3].gameObject.SetActive(true);
        this.heroRevive.HeroReviveString[5].gameObject.SetActive(false);
        this.heroRevive.HeroReviveString[6].gameObject.SetActive(true);
    }

    public void OnButtonRelease()
    {
        this.CharDeadAndUIClose();
    }

    public void CharDeadAndUIClose()
    {
        GUIHeroRevive.control.NecessarilyDeath(true);
        Time.timeScale = GUIHeroRevive.ReviveTimeScale;
        GUICamera.DisableGUI(9);
        GUIHeroRevive.control = null;
    }

    public static ButtonExtraCPFailure instance;

    public GUIHeroRevive heroRevive;
}

public class ButtonExtraCPcancel : MonoBehaviour
{
    public void OnButtonRelease()
    {
        GUIHeroRevive.control.NecessarilyDeath(true);
        Time.timeScale = GUIHeroRevive.ReviveTimeScale;
        GUICamera.DisableGUI(9);
        GUIHeroRevive.control = null;
    }
}

public class ButtonExtraCPuse : MonoBehaviour
{
    /// <summary>
    /// Starts payment for the offer that SetProcess stored. useCPNum is static, so if SetProcess
    /// hasn't run, the last offer chosen is used.
    /// </summary>
    public void OnButtonRelease()
    {
        this.heroRevive.buttonExtraCPConfirm.WaitPaidExtraCP();
    }

    public void SetProcess()
    {
        // BuyGold can always be picked. With more than one character, ColdTimeHalf is left out
        // while StateControl.UseColdTimeHalf is set, and DoubleGold is left out while
        // PlayerData.GoldDoubleFlag is set. With one character, the choice is between BuyGold and
        // UnLockGoldMode, and only BuyGold remains once UnLockGodModeFlag is set.
        int num = -1;
        if (ChaData.charaControls.Length > 1)
        {
            if (StateControl.UseColdTimeHalf)
            {
                if (PlayerData.GoldDoubleFlag)
                {
                    GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;
                }
                else
                {
                    // Random.Range with int bounds excludes the upper bound, so this yields 0 or
                    // 1. Range(0, 3) below yields 0, 1 or 2, one per offer.
                    num = UnityEngine.Random.Range(0, 2);
                    if (num == 0)
                    {
                        GUIHeroRevive.useCPNum = ExtraCPAbility.DoubleGold;
                    }
                    else
                    {
                        GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;
                    }
                }
            }
            else if (PlayerData.GoldDoubleFlag)
            {
                num = UnityEngine.Random.Range(0, 2);
                if (num == 0)
                {
                    GUIHeroRevive.useCPNum = ExtraCPAbility.ColdTimeHalf;
                }
                else
                {
                    GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;
                }
            }
            else
            {
                num = UnityEngine.Random.Range(0, 3);
                if (num == 0)
                {
                    GUIHeroRevive.useCPNum = ExtraCPAbility.ColdTimeHalf;
                }
                else if (num == 1)
                {
                    GUIHeroRevive.useCPNum = ExtraCPAbility.DoubleGold;
                }
                else
                {
                    GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;
                }
            }
        }
        else if (PlayerData.UnLockGodModeFlag)
        {
            GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;
        }
        else
        {
            num = UnityEngine.Random.Range(0, 2);
            if (num == 0)
            {
                GUIHeroRevive.useCPNum = ExtraCPAbility.BuyGold;
            }
            else
            {
                GUIHeroRevive.useCPNum = ExtraCPAbility.UnLockGoldMode;
            }
        }
        this.SetText();
    }

    public void SetText()
    {
        // Writes the chosen offer's texts into HeroReviveString[7] and [8]. Any other value leaves
        // both texts as they were.
        if (GUIHeroRevive.useCPNum == ExtraCPAbility.ColdTimeHalf)
        {
            this.heroRevive.HeroReviveString[7].Text = TextTable.get_UITextByID(248);
            this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(228);
        }
        else if (GUIHeroRevive.useCPNum == ExtraCPAbility.DoubleGold)
        {
            this.heroRevive.HeroReviveString[7].Text = TextTable.get_UITextByID(254);
            this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(215);
        }
        else if (GUIHeroRevive.useCPNum == ExtraCPAbility.BuyGold)
        {
            this.heroRevive.HeroReviveString[7].Text = TextTable.get_UITextByID(269);
            this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(249);
        }
        else if (GUIHeroRevive.useCPNum == ExtraCPAbility.UnLockGoldMode)
        {
            this.heroRevive.HeroReviveString[7].Text = TextTable.get_UITextByID(256);
            this.heroRevive.HeroReviveString[8].Text = TextTable.get_UITextByID(218);
        }
    }

    public GUIHeroRevive heroRevive;
}
