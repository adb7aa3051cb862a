/*
 * Runs once when the menu scene opens and queues pop-up messages. Start reads
 * MenuDataCenter.instance, whose CharacterInfo must already be built. It then sets up the static
 * per-character flags and may queue the daily reward offer, a one-time notice and an app event
 * report. Update does its work in a single frame and then disables the component. On the data
 * center's first pass it gathers messages for newly hireable heroes and newly learned skills.
 * After a win, or when NeedShowPopUp is set, it runs the achievement check and shows the queued
 * messages, waiting until the achievement GUI closes. Otherwise it may offer a coin package.
 */
using UnityEngine;
using System.Collections.Generic;
using LoadFileName;


public class NewDataChecker : MonoBehaviour
{
    private MenuDataCenter menuDataCenter;
    /// <summary>
    /// Filled by CheckNewCharacter and CheckNewSkill, shown by ShowMessageEvent, then cleared and
    /// released.
    /// </summary>
    private List<MessageContent> newHeroList = new List<MessageContent>();
    private List<MessageContent> newSkillList = new List<MessageContent>();
    /// <summary>
    /// Public and static, so it outlives this component; ShowMessageEvent shows its entries and
    /// then clears them.
    /// </summary>
    public static List<MessageContent> newGameOverList = new List<MessageContent>();
    /// <summary>
    /// One flag per CharacterInfo entry, where true means the hero has not yet been announced.
    /// Being static, it survives scene reloads, so each hero is announced at most once while the
    /// program runs.
    /// </summary>
    public static bool[] newCharacterState;
    /// <summary>
    /// Forces Update down the pop-up path even when AchievementManager.isWin is false. The flag is
    /// reset there.
    /// </summary>
    public static bool NeedShowPopUp = false;
    private void OnDestroy()
    {
        menuDataCenter = null;
    }

    void Start()
    {
        menuDataCenter = MenuDataCenter.instance;
        // Built only the first time, with all flags set to true, so later scene loads keep earlier
        // announcements.
        if (newCharacterState == null)
        {
            newCharacterState = new bool[menuDataCenter.CharacterInfo.Length];
            for (int i = 0; i < newCharacterState.Length; i++)
            {
                newCharacterState[i] = true;
            }
        }

        // The daily reward is offered only when it is available and not yet claimed. The amount
        // shown is ConsecutiveTimes * 100, so 3 shows 300. The OK button runs SetEveryDayLogIn.
        if (VersionControl.Ver_EveryPacks)
        {

            if (VersionControl.NoUseMechineTime)
            {
                // In this mode the reward needs a connection; offline, a different message is
                // queued instead.
                if (PlayerData.isConnectedToInternet)
                {
                    if (PlayerData.CanReceiveEveryPacksFlag && !PlayerData.ReceivedPacksFlag)
                    {

                        int money = PlayerData.ConsecutiveTimes * 100;
                        string message = TextTable.get_UITextByID(233) + money.ToString();
                        MessageBox.Instance.AddMessage(message, MessageWindowType.OK, SetEveryDayLogIn);
                    }
                }
                else
                {
                    MessageBox.Instance.AddMessage(TextTable.get_UITextByID(234), MessageWindowType.OK);
                }
            }
            else
            {
                if (PlayerData.CanReceiveEveryPacksFlag && !PlayerData.ReceivedPacksFlag)
                {

                    int money = PlayerData.ConsecutiveTimes * 100;
                    string message = TextTable.get_UITextByID(233) + money.ToString();
                    MessageBox.Instance.AddMessage(message, MessageWindowType.OK, SetEveryDayLogIn);
                }
            }
        }

        // The ShowMessageFor50MB flag keeps this notice to a single showing.
        if (LevelLoader.instance.needUnlockNewBigMap && VersionControl.Use50MBVersion
            && BigMapMenuManager.curSmallMapID == 1 && !PlayerData.ShowMessageFor50MB)
        {
            PlayerData.ShowMessageFor50MB = true;
            MessageBox.Instance.AddMessage(TextTable.get_UITextByID(236), MessageWindowType.OK);
        }

        // The event is reported only when both tutorial states are 1, and the IsfeaturedOpen flag
        // is cleared so that the report is not repeated.
        if (VersionControl.UseMuneris && PlayerData.tutorialCompleteState[1] == 1 &&
           PlayerData.tutorialCompleteState[0] == 1 && PlayerData.IsfeaturedOpen)
        {
            Muneris.AppEvent.AppEvents.Report("featured");
            PlayerData.IsfeaturedOpen = false;
        }
    }

    void Update()
    {

        // The flag lives on the data center, so hero and skill messages are gathered once per data
        // center even if this component runs again.
        if (!menuDataCenter.newDataChecked)
        {


            bool characterCheck = CheckNewCharacter();
            bool skillCheck = CheckNewSkill();

            menuDataCenter.newDataChecked = true;
        }

        // Both triggers are reset below, so this path runs once per trigger.
        if (AchievementManager.isWin || NeedShowPopUp)
        {

            AchievementManager.StageClearCheck();

            //New Achievement GUI
            if (GUIAchievement.IsShowing)
            {
                // Showing is deferred until the achievement GUI fires its disable event.
                GUIAchievement.control.disableGUIEvent += ShowMessageEvent;
            }
            else
            {

                ShowMessageEvent();
            }

            AchievementManager.isWin = false;
            NeedShowPopUp = false;
        }
        else if (VersionControl.TurboChargingPoints && PlayerData.tutorialCompleteState[0] == 1)
        {

            // Reached only when no pop-up path ran, and only when the equipment tutorial state is
            // 1.
            if (VersionControl.UsePictureVer)
            {
                GUIMainMenuControl.ShowGUI(MainMenuGUIState.CoinPackage);

            }
            else
            {

                MessageBox.Instance.AddMessage(TextTable.get_UITextByID(249), MessageWindowType.YesNo, ConnectCoinPackage);
            }
        }
        // Disabling the component makes Update run for just this one frame.
        enabled = false;
    }

    /// <summary>
    /// Runs the stage-clear check only after a win, then clears the win flag.
    /// </summary>
    private void ShowAchievementEvent()
    {
        if (AchievementManager.isWin)
        {
            AchievementManager.StageClearCheck();
            AchievementManager.isWin = false;
        }
    }

    /// <summary>
    /// Messages are queued in this order: game-over entries, then skill entries, then heroes. Each
    /// optional follow-up is attached to the OK of the last queued skill message, or else to the
    /// last game-over message, or else runs at once. Pressing OK on the last hero message opens the
    /// hire screen.
    /// </summary>
    private void ShowMessageEvent()
    {

        for (int i = 0; i < newGameOverList.Count; i++)
        {
            MessageBox.Instance.AddMessage(newGameOverList[i]);
        }

        for (int i = 0; i < newSkillList.Count; i++)
        {
            MessageBox.Instance.AddMessage(newSkillList[i]);
        }

        if (SystemData.NeedShowHamiMoney)
        {
            if (newSkillList.Count > 0 )
            {
                // Attaching the handler to the last message's pressOK makes the follow-up wait
                // until that message is dismissed.
                newSkillList[newSkillList.Count - 1].pressOK += ShowHamiMoney;
            }
            else if (newGameOverList.Count > 0 )
            {
                newGameOverList[newGameOverList.Count-1].pressOK += ShowHamiMoney;
            }
            else
            {
                ShowHamiMoney();
            }
            SystemData.NeedShowHamiMoney = false;
        }

        if (SystemData.NeedShowPostRanking)
        {
            if (newSkillList.Count > 0)
            {
                newSkillList[newSkillList.Count - 1].pressOK += ShowPostRanking;
            }
            else if (newGameOverList.Count > 0)
            {
                newGameOverList[newGameOverList.Count - 1].pressOK += ShowPostRanking;
            }
            else
            {
                ShowPostRanking();
            }
            SystemData.NeedShowPostRanking = false;
        }

        // The game-over list is only cleared because it is static and shared. The two instance
        // lists are released after use.
        newGameOverList.Clear();
        newSkillList.Clear();
        newSkillList = null;
        for (int i = 0; i < newHeroList.Count; i++)
        {
            MessageBox.Instance.AddMessage(newHeroList[i]);
        }
        

        if (newHeroList.Count > 0)
        {
            newHeroList[newHeroList.Count-1].pressOK += GoToHireHeroUI;
        }
        newHeroList.Clear();
        newHeroList = null;
    }


    /// <summary>
    /// The bonus is added to PlayerData.money directly, so MenuDataCenter.changeMoneyEvent does not
    /// fire for it.
    /// </summary>
    private void ShowHamiMoney()
    {

        MessageTitleContent hamiMoneyContent = new MessageTitleContent();
        hamiMoneyContent.titleString = string.Empty;
        hamiMoneyContent.firstString = TextTable.get_UITextByID(207);
        hamiMoneyContent.type = MessageWindowType.OK;


        MessageBox.Instance.AddMessage(hamiMoneyContent);

        PlayerData.money += 16666;
    }

    private void ShowPostRanking()
    {
        RankingButtonOpen.instance.OnRelease();
    }

    /// <summary>
    /// Sets which sub-menu the hero menu opens on before loading it.
    /// </summary>
    private void GoToHireHeroUI()
    {
        LevelLoader.instance.defaultSubMenuID = 2;
        LevelLoader.instance.Load_HeroMenu();
    }

    /// <summary>
    /// Builds one message per newly learned skill. The icon path zero-pads IconID: 215 gives
    /// PassiveSkill/0215PS, 7 gives Skill/0007AS, 45 gives Skill/0045AS and 150 gives Skill/0150AS.
    /// Each character's list is cleared and released after it is read.
    /// </summary>
    private bool CheckNewSkill()
    {
        bool returnValue = false;
        string str = TextTable.get_UITextByID(57);
        for (int i = 0; i < menuDataCenter.CharacterInfo.Length; i++)
        {

            for (int j = 0; j < menuDataCenter.CharacterInfo[i].newLearndSkills.Count; j++)
            {
                MessageIconContent skillNews = new MessageIconContent();

                skillNews.firstString = TextTable.get_CharacterTextByID(menuDataCenter.CharacterInfo[i].characterData.nameID) + str;
                skillNews.secondString = TextTable.get_SkillTextByID(menuDataCenter.CharacterInfo[i].newLearndSkills[j].NameID); ;

                if (menuDataCenter.CharacterInfo[i].newLearndSkills[j].IconID >= 200)
                {
                    skillNews.texturePath = "GameTexture/Icon/PassiveSkill/0" + menuDataCenter.CharacterInfo[i].newLearndSkills[j].IconID.ToString() + "PS";
                }
                else if (menuDataCenter.CharacterInfo[i].newLearndSkills[j].IconID < 10)
                {
                    skillNews.texturePath = "GameTexture/Icon/Skill/000" + menuDataCenter.CharacterInfo[i].newLearndSkills[j].IconID.ToString() + "AS";
                }
                else if (menuDataCenter.CharacterInfo[i].newLearndSkills[j].IconID < 100)
                {
                    skillNews.texturePath = "GameTexture/Icon/Skill/00" + menuDataCenter.CharacterInfo[i].newLearndSkills[j].IconID.ToString() + "AS";
                }
                else
                {
                    skillNews.texturePath = "GameTexture/Icon/Skill/0" + menuDataCenter.CharacterInfo[i].newLearndSkills[j].IconID.ToString() + "AS";
                }
                skillNews.type = MessageWindowType.OK;
                newSkillList.Add(skillNews);
                returnValue = true;
            }
            menuDataCenter.CharacterInfo[i].newLearndSkills.Clear();
            menuDataCenter.CharacterInfo[i].newLearndSkills = null;
        }

        return returnValue;
    }

    /// <summary>
    /// A hero qualifies when not yet bought, marked CouldHire, accepted by
    /// HeroStoreMenuManager.CheckEnabeHire and not yet announced. Its flag is cleared whether or
    /// not a message is built, so a hero first found hireable without a win is not announced later.
    /// </summary>
    private bool CheckNewCharacter()
    {
        bool returnValue = false;

        string str = TextTable.get_UITextByID(56);
        for (int i = 0; i < menuDataCenter.CharacterInfo.Length; i++)
        {
            CharacterDataAdapter data = menuDataCenter.CharacterInfo[i];
            if (!data.BoughtState && data.HireCondition == FriendState.CouldHire
                && HeroStoreMenuManager.CheckEnabeHire(data.HireProperty) && newCharacterState[i])
            {
                newCharacterState[i] = false;
                if (AchievementManager.isWin)
                {
                    MessageIconContent newHeroContent = new MessageIconContent();
                    newHeroContent.firstString = str;
                    newHeroContent.secondString = TextTable.get_CharacterTextByID(menuDataCenter.CharacterInfo[i].characterData.nameID); ;

                    // Pads the icon id to four digits: 7 gives PC/0007FC, 42 gives PC/0042FC and
                    // 123 gives PC/0123FC.
                    if (menuDataCenter.CharacterInfo[i].IconID < 10)
                    {
                        newHeroContent.texturePath = "GameTexture/Icon/PC/000" + menuDataCenter.CharacterInfo[i].IconID.ToString() + "FC";
                    }
                    else if (menuDataCenter.CharacterInfo[i].IconID < 100)
                    {
                        newHeroContent.texturePath = "GameTexture/Icon/PC/00" + menuDataCenter.CharacterInfo[i].IconID.ToString() + "FC";
                    }
                    else
                    {
                        newHeroContent.texturePath = "GameTexture/Icon/PC/0" + menuDataCenter.CharacterInfo[i].IconID.ToString() + "FC";
                    }

                    newHeroContent.type = MessageWindowType.OK;
                    newHeroList.Add(newHeroContent);
                    returnValue = true;
                }
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Adds 100 times ConsecutiveTimes for streaks of 1 to 5; other values add nothing. In every
    /// case the reward is marked as received and the data is saved.
    /// </summary>
    private void SetEveryDayLogIn()
    {
        switch (PlayerData.ConsecutiveTimes)
        {
            case 1:
                PlayerData.money += 100;
                break;
            case 2:
                PlayerData.money += 200;
                break;
            case 3:
                PlayerData.money += 300;
                break;
            case 4:
                PlayerData.money += 400;
                break;
            case 5:
                PlayerData.money += 500;
                break;
            default:
                Debug.Log("Add Coin error");
                break;
        }

        PlayerData.ReceivedPacksFlag = true;
        PlayerData.SavePlayerData();
    }

    /// <summary>
    /// Resets isGotPackage to -1 before asking MainMenuHintChecker to connect for the coin package.
    /// </summary>
    public void ConnectCoinPackage()
    {
        Debug.Log("ConnectCoinPackage");
        if (MainMenuHintChecker.isGotPackage != -1)
        {
            MainMenuHintChecker.isGotPackage = -1;
        }
        MainMenuHintChecker.instance.ConnectWaitCoinPackage();
    }
}
