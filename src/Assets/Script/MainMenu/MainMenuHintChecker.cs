/*
 * Shows a pointing hint on the main menu for the first onboarding step not yet reached, and runs
 * the coin-package purchase. Awake picks at most one hint from PlayerData progress. SetHint builds
 * that hint from a Resources prefab, and OnDisable destroys it. ConnectWaitCoinPackage requests a
 * purchase through FeedBackReceiver and starts WaitForGetPackage. That coroutine polls the static
 * isGotPackage flag each frame until it turns non-negative, applies the result and resets the flag
 * to -1.
 */
using UnityEngine;
using System.Collections;
using Muneris.AppEvent;

public class MainMenuHintChecker : MonoBehaviour
{
    public static int isGotPackage = -1;                                ///檢查程式是否完成購買的步驟. -1表示尚未完成. 0: 已完成獲得道具. 1: 失敗. 2: 取消
    public static MainMenuHintChecker instance;
    public GoToSubMenuButton heroButton;
    public GoToSubMenuButton equipButton;
    public GoToSubMenuButton battleButton;
    public GoToSubMenuButton moneyButton;

    public string MenuHintPath;
    public int heroTextID;
    public int equipTextID;
    public int stageTextID;
    public Transform parentTeans;

    /// <summary>
    /// The hint now on screen; it is null when none was made or after OnDisable destroyed it.
    /// </summary>
    private MainMenuHint mainMenuHint;

    private void OnDisable()
    {
        // Destroying on disable keeps the hint from outliving the menu, and nulling the field
        // stops later code from touching a destroyed object.
        if (mainMenuHint != null)
        {
            Destroy(mainMenuHint.gameObject);
            mainMenuHint = null;
        }
    }

    void Awake()
    {
        instance = this;

        // The order means only the earliest step gets a hint. If index 1 (skill) is -1
        // (NotFinish), the hint points at the hero button and the other three buttons are locked.
        // Otherwise, if index 0 (equip) is -1, the hint points at equip and battle and money are
        // locked. Otherwise a player with passedStage 0 gets the battle hint and nothing is
        // locked.
        if (PlayerData.tutorialCompleteState[1] == -1)
        {
            SetHint(heroButton.Trans.position, heroTextID);
            equipButton.DisableButton();
            battleButton.DisableButton();
            moneyButton.DisableButton();
        }
        else if (PlayerData.tutorialCompleteState[0] == -1)
        {
            SetHint(equipButton.Trans.position, equipTextID);
            battleButton.DisableButton();
            moneyButton.DisableButton();
        }
        else if (PlayerData.passedStage == 0)
        {
            SetHint(battleButton.Trans.position, stageTextID);
        }
    }

    private void SetHint(Vector3 pos, int textID)
    {
        MainMenuHint tempHint = (MainMenuHint)Resources.Load(MenuHintPath, typeof(MainMenuHint));
        // The hint spawns at the origin; with a parent it is moved onto the parent before
        // reparenting, so it keeps that world position.
        mainMenuHint = Instantiate(tempHint, Vector3.zero, Quaternion.identity) as MainMenuHint;
        if (parentTeans != null)
        {
            mainMenuHint.transform.position = parentTeans.position;
            mainMenuHint.transform.parent = parentTeans;
        }
        mainMenuHint.Initialize();
        mainMenuHint.SetFingerPos(pos);
        mainMenuHint.SetHintText(textID);
    }

    public void ConnectWaitCoinPackage()
    {
        if (VersionControl.UseMuneris)
        {
            // Package levels 0 to 4 map to purchase points 0, 7, 8, 9 and 10; any other level
            // sends no request, but the wait below still starts.
            switch (PlayerData.MoneyPackageLevel)
            {
                case 0:
                    FeedBackReceiver.instance.PurchaseMoneyPoint(0, true);
                    break;
                case 1:
                    FeedBackReceiver.instance.PurchaseMoneyPoint(7, true);
                    break;
                case 2:
                    FeedBackReceiver.instance.PurchaseMoneyPoint(8, true);
                    break;
                case 3:
                    FeedBackReceiver.instance.PurchaseMoneyPoint(9, true);
                    break;
                case 4:
                    FeedBackReceiver.instance.PurchaseMoneyPoint(10, true);
                    break;
            }
        }
        else
        {
            FeedBackReceiver.instance.PurchaseMoneyPoint(0, false);
        }
        // isGotPackage must be -1 here, or a leftover result would be applied at once.
        StartCoroutine(WaitForGetPackage());
    }

    IEnumerator WaitForGetPackage()
    {
        while (isGotPackage < 0)
        {
            yield return new WaitForEndOfFrame();
        }

        // On success each level adds its amount to both Money and ForPackageMoney and moves up one
        // level: at level 2 both grow by 2800000 and the level becomes 3. Level 4 grants 24000000
        // and stays at 4.
        if (isGotPackage == 0)
        {
            if (VersionControl.UseMuneris)
            {
                switch (PlayerData.MoneyPackageLevel)
                {
                    case 0:
                        MenuDataCenter.instance.Money += 216000;
                        PlayerData.ForPackageMoney += 216000;
                        PlayerData.MoneyPackageLevel = 1;
                        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(264));
                        break;
                    case 1:
                        MenuDataCenter.instance.Money += 1040000;
                        PlayerData.ForPackageMoney += 1040000;
                        PlayerData.MoneyPackageLevel = 2;
                        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(265));
                        break;
                    case 2:
                        MenuDataCenter.instance.Money += 2800000;
                        PlayerData.ForPackageMoney += 2800000;
                        PlayerData.MoneyPackageLevel = 3;
                        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(266));
                        break;
                    case 3:
                        MenuDataCenter.instance.Money += 9000000;
                        PlayerData.ForPackageMoney += 9000000;
                        PlayerData.MoneyPackageLevel = 4;
                        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(267));
                        break;
                    case 4:
                        MenuDataCenter.instance.Money += 24000000;
                        PlayerData.ForPackageMoney += 24000000;
                        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(268));
                        break;
                }
            }
            else
            {
                // This path adds 3000 to Money only and leaves ForPackageMoney and
                // MoneyPackageLevel unchanged.
                MenuDataCenter.instance.Money += 3000;
                MessageBox.Instance.AddMessage(TextTable.get_UITextByID(250));
            }

            isGotPackage = -1;
            PlayerData.SavePlayerData();
        }
        else if (isGotPackage == 1)
        {
            // Failure (1) shows a message and resets the flag without saving; values of 3 or more
            // end the wait with no action and no reset.
            MessageBox.Instance.AddMessage(TextTable.get_UITextByID(105));
            isGotPackage = -1;
        }
        else if (isGotPackage == 2)
        {
            // Cancel (2) just resets the flag.
            isGotPackage = -1;
        }
    }
}
