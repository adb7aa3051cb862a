/*
 * Button that unlocks god mode. It is hidden when the version lacks the feature or the mode is
 * already unlocked. After a tutorial check, release opens either the unlock panel or a Yes/No
 * store prompt. UnLockGodMode grants each character's first active skill, refreshes the skill
 * menu, sets the flag and saves.
 */
using UnityEngine;

public class ButtonUnLockGodMode : MonoBehaviour {

    public static ButtonUnLockGodMode instance = null;

    void OnEnable()
    {
        if (VersionControl.Ver_UnlockGodMode)
        {
            // Visible only when the version supports unlocking and the unlock has not happened
            // yet.
            if (PlayerData.UnLockGodModeFlag)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

	void Start () 
    {
        instance = this;
	}
	
    public void OnRelease()
    {
        if (PlayerData.UnLockGodModeFlag == false)
        {          
            // Proceeds only when the tutorial state at index 1 is nonzero; otherwise release does
            // nothing.
            if (PlayerData.tutorialCompleteState[1]!=0)
            {
                if (VersionControl.UsePictureVer)
                {
                    // The picture version raises the menu GUI camera depth to 2 before showing the
                    // unlock panel.
                    GUICameraMainMenu.getGuiCamera().depth = 2;
                    GUIHeroUnLockGod.instance.gameObject.SetActive(true);
                }
                else
                {
                    // ConnectUnLockGodModeStore_SkillScene is passed as the first callback and
                    // opens a purchase through FeedBackReceiver.
                    MessageBox.Instance.AddMessage(TextTable.get_UITextByID(218), MessageWindowType.YesNo, ConnectUnLockGodModeStore_SkillScene, null);
                }
            }
        }
        else
        {
            return;
        }
    }

    public void UnLockGodModeButton()
    {
        if (PlayerData.UnLockGodModeFlag == false)
        {
            UnLockGodMode();
            gameObject.SetActive(false);
        }
        else
        {
            return;
        }
    }


    public void GodModeButtonSwitch(bool Flag)
    {
        if (PlayerData.UnLockGodModeFlag)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Once unlocked, the button stays hidden whatever Flag says.
            gameObject.SetActive(Flag);
        }
       
    }

    public static void UnLockGodMode()
    {       
        foreach (CharacterDataAdapter CDA in MenuDataCenter.instance.CharacterInfo)
        {
                // Slot 0 of the learned active skills gets the character's activeSkill1ID, then
                // the skill bag is rebuilt.
                CDA.LearnedActiceSkills[0] = CDA.characterData.activeSkill1ID;
                CDA.SetSkillBag();
        }

        // An object tagged MenuFacade must exist; the refresh runs only if its skill menu is set.
        GameObject GUIRoot = GameObject.FindWithTag("MenuFacade");
        MenuFacade ControlPanel = GUIRoot.GetComponent<MenuFacade>();
        if (ControlPanel != null && ControlPanel.skillMenu != null)
        {
            ControlPanel.skillMenu.RefreshDataInMenu();
        }

        // The flag is set before saving so that the unlock is persisted.
        PlayerData.UnLockGodModeFlag = true;

        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(219), MessageWindowType.OK, null, null);

        PlayerData.SavePlayerData();
    }
    public void ConnectUnLockGodModeStore_SkillScene()
    {
        FeedBackReceiver.instance.PurchaseMoneyPoint(5, true);
    }
    public void UnLockGodModePaidFailure_SkillScene()
    {
        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(105), MessageWindowType.OK, null, null);
    }
    public void UnLockGodModePaidCancel_SkillScene()
    {
        MessageBox.Instance.RemoveCurrentContent();
    }
}
