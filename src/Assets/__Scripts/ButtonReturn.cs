/*
 * Handles the return-to-menu button after a stage. It loads the menu, resets the time scale and
 * the skill statics, then queues end-of-stage pop-ups. CheckGameOver pays stage money scaled by
 * the area reached and splits clear experience across the team, levelling members up.
 * GetGameOverCash looks the money up from the stage name. Results go into
 * NewDataChecker.newGameOverList, and NeedShowPopUp is set when anything was queued.
 */
using UnityEngine;

public class ButtonReturn : MonoBehaviour
{
    public void OnButtonRelease()
    {
        LevelLoader.instance.Load_Menu();
        // Sets game speed back to normal, whatever scale the stage left it at.
        Time.timeScale = 1;

        GUISkill.control = null;
        SkillReceiverG.TransformEffect = null;
        // Replaces the god skill slots with a fresh empty array of three.
        SkillReceiverG.GodSkills = new SkillData[3];

        CheckGameOver();
    }

    bool CheckGameOver()
    {
        // Cleared first so it stays false when neither money nor experience is awarded.
        NewDataChecker.NeedShowPopUp = false;

        #region CheckMoney
        if (StateControl.AreaNow > 0)
        {
            // Money is paid only when AreaNow is above zero; e.g. a table value of 30 at area 3
            // pays 90.
            int cash = GetGameOverCash() * StateControl.AreaNow;

            MessageTitleContent SMessage = new MessageTitleContent();
            SMessage.titleString = string.Empty;
            SMessage.firstString = TextTable.get_UITextByID(107) + cash.ToString() + string.Empty;
            SMessage.type = MessageWindowType.OK;

            NewDataChecker.newGameOverList.Add(SMessage);
            PlayerData.money += cash;
            NewDataChecker.NeedShowPopUp = true;
        }
        #endregion

        #region CheckEXP
        // No clear experience means no level-up messages. Both exits return true, and the caller
        // ignores the result.
        if (StateControl.ClearEXP <= 0)
        {
            return true;
        }

        NewDataChecker.NeedShowPopUp = true;

        PC p;

        int ex = 0;

        string lvup = TextTable.get_UITextByID(108);

        for (int i = 0; i < ChaData.ControlsPreNum.Length; i++)
        {
            bool lvIsUp = false;

            p = PlayerData.PCList[PlayerData.team[i]];
            // Each member gets 80% of an equal share; e.g. ClearEXP 1000 over 4 members gives 200.
            ex = (int)(StateControl.ClearEXP / ChaData.ControlsPreNum.Length * 0.8f);

            // The test is strict, so landing exactly on NextEXP does not level up. E.g. EXPNow 50,
            // need 100, ex 200: it spends 50, the level rises and 150 carries; if the next need is
            // 300 the loop stops and 150 is added below. NextEXP must have an entry at index 50,
            // since it is read at the cap.
            while (p.EXPNow + ex > EXPLists.NextEXP[p.Level] && p.Level < 50)
            {
                ex -= EXPLists.NextEXP[p.Level] - p.EXPNow;
                p.EXPNow = 0;
                p.Level++;
                lvIsUp = true;
            }

            // At the cap, experience is pinned to that level's threshold and any leftover ex is
            // dropped.
            if (p.Level == 50)
            {
                p.EXPNow = EXPLists.NextEXP[p.Level];
            }
            else
            {
                p.EXPNow += ex;
            }

            if (lvIsUp)
            {
                MessageIconContent SMessage = new MessageIconContent();
                SMessage.firstString = string.Empty;
                SMessage.secondString = lvup;

                GoodGuy id = GoodGuyTable.get_GoodGuy(p.ChaID);
                if (id != null)
                {
                    // Pads iconID to four digits before the FC suffix: 123 gives 0123, 42 gives
                    // 0042, 7 gives 0007. If no GoodGuy is found, the path stays unset.
                    if (id.iconID > 99)
                    {
                        SMessage.texturePath = "GameTexture/Icon/PC/0" + id.iconID.ToString() + "FC";
                    }
                    else if (id.iconID < 10)
                    {
                        SMessage.texturePath = "GameTexture/Icon/PC/000" + id.iconID.ToString() + "FC";
                    }
                    else
                    {
                        SMessage.texturePath = "GameTexture/Icon/PC/00" + id.iconID.ToString() + "FC";
                    }
                }

                SMessage.type = MessageWindowType.OK;

                NewDataChecker.newGameOverList.Add(SMessage);
            }
        }
        #endregion

        return true;
    }

    int GetGameOverCash()
    {
        if (LevelLoader.instance == null)
        {
            return 0;
        }

        // Character 6 of stageName is the chapter and characters 7–8 are a two-digit stage number
        // made zero-based; e.g. 2 and 05 read GameOverMoney2[4]. A shorter name or non-digit text
        // throws.
        int chapter = System.Int32.Parse(LevelLoader.instance.stageName.Substring(6, 1));
        int stageNum = System.Int32.Parse(LevelLoader.instance.stageName.Substring(7, 2)) - 1;

        switch (chapter)
        {
            case 1:
                return EXPLists.GameOverMoney1[stageNum];

            case 2:
                return EXPLists.GameOverMoney2[stageNum];

            case 3:
                return EXPLists.GameOverMoney3[stageNum];

            case 4:
                return EXPLists.GameOverMoney4[stageNum];

            case 5:
                return EXPLists.GameOverMoney5[stageNum];

            case 6:
                return EXPLists.GameOverMoney6[stageNum];

            case 7:
                return EXPLists.GameOverMoney7[stageNum];

            case 8:
                return EXPLists.GameOverMoney8[stageNum];

            case 9:
                return EXPLists.GameOverMoney9[stageNum];

            // Chapters outside 1–9 pay nothing.
            default:
                return 0;
        }
    }
}
