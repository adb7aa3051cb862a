/*
 * Shows one achievement as a tappable, selectable icon and sends its name and description to a
 * shared info board. Initialize must run before any tap, because set_Selected and SetEnableShare
 * read achData and infoBoard, and Initialize is what assigns them. A tap goes through ProcessInput
 * to set_Selected, which lets the base class mark the selection and then fills the board.
 * SetEnableShare switches the button to its shareable look and wires the share button to
 * ShareEvent.
 */
using UnityEngine;

public class AchievementButton : SelectableIconButton
{
    public SpriteText achieveText;
    public SpriteText shareText;
    public EventButton shareButton;

    /// <summary>
    /// Set by Initialize, not in the Inspector; set_Selected writes to it.
    /// </summary>
    [HideInInspector]
    public SelectingInfoBoard infoBoard;

    private AchievementData achData;
    private Color curTextColor;
    private bool booSelectingState;

    protected override void OnDestroy()
    {
        base.OnDestroy();
        achData = null;
        if (achieveText != null)
        {
            achieveText.text = null;
        }
    }

    public void Initialize(AchievementData data, SingleSelectionController _selectController, SelectingInfoBoard _infoBoard)
    {
        achData = data;
        selectionController = _selectController;
        achieveText.GetComponent<LanguageChanger>().Change(false);
        achieveText.Text = TextTable.get_AchievementTextByID(achData.intTextID);
        // Keeps the label colour the prefab came with; SetEnableShare later replaces it with
        // white.
        curTextColor = achieveText.Color;
        infoBoard = _infoBoard;

        // Sprite 0, animation 0, frame intIconID is the base look; SetEnableShare moves to the
        // next frame.
        ChangeIcon(0, 0, achData.intIconID);
    }

    /// <summary>
    /// Replaces the base PRESS rule, so only a TAP selects this button.
    /// </summary>
    public override void ProcessInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
        {
            return;
        }
        set_Selected();
    }

    public override void set_Selected()
    {
        base.set_Selected();
        // The title reuses the label already on screen, while the description is looked up by
        // intDesID rather than the text ID.
        SelectingInfo info = new SelectingInfo();
        info.name = achieveText.text;
        info.discripText = TextTable.get_AchievementTextByID(achData.intDesID);
        infoBoard.SetInfo(info);
    }

    /// <summary>
    /// Picks a progress string by intReasonID, e.g. "3/20" when 3 weapons are recorded against 20
    /// weapon keys; IDs with no case, such as 5, give an empty string.
    /// </summary>
    private string GetCompleteInfo()
    {
        string infoStr = string.Empty;
        switch (achData.intReasonID)
        {
            case 1:
                infoStr = AchievementManager.weapon.Count + "/" + EquipmentTable.weaponKeys.Length;
                break;
            case 2:
                infoStr = AchievementManager.armor.Count + "/" + EquipmentTable.armorKeys.Length;
                break;
            case 3:
                infoStr = AchievementManager.gloves.Count + "/" + EquipmentTable.glovesKeys.Length;
                break;
            case 4:
                infoStr = AchievementManager.decoration.Count + "/" + EquipmentTable.decorationKeys.Length;
                break;
            case 6: // Stage complete 
                infoStr = GetPassedStageCount() + "/ 55";
                break;
            case 7: // Earn Gold in Game    
                infoStr = AchievementManager.earnedMoneyInGame.ToString();
                break;
            case 8: // Kill Monster in Game   
                infoStr = AchievementManager.TotalMonsterNum.ToString();
                break;
            case 11: // Get All Achievement  
                infoStr = AchievementManager.playerAchievement.Count + " / " + AchievementLoader.DataCount;
                break;
        }
        return infoStr;
    }

    /// <summary>
    /// The hundreds digit of passedStage picks a base count from the table and the remainder is
    /// added: 305 gives base 10 (305 / 100 = 3) plus 5, so 15; below 200 the base is 0, so 105
    /// gives 5.
    /// </summary>
    private int GetPassedStageCount()
    {
        int passed = 0;
        switch (PlayerData.passedStage / 100)
        {
            case 2:
                passed = 5;
                break;
            case 3:
                passed = 10;
                break;
            case 4:
                passed = 18;
                break;
            case 5:
                passed = 25;
                break;
            case 6:
                passed = 33;
                break;
            case 7:
                passed = 40;
                break;
            case 8:
                passed = 48;
                break;

        }
        passed += (PlayerData.passedStage % 100);
        return passed;
    }
    /// <summary>
    /// Needs Initialize first, since it reads achData. Turns label and share text white and shows
    /// the icon frame one past intIconID.
    /// </summary>
    public void SetEnableShare()
    {
        shareButton.myEvent = ShareEvent;
        curTextColor = Color.white;
        if(shareText != null)
        {
            shareText.Color = curTextColor;
        }
        else
        {
            Debug.Log("text == null");
        }
        achieveText.Color = curTextColor;
        ChangeIcon(0, 0, (achData.intIconID + 1));
    }

    /// <summary>
    /// Reselects this achievement so the info board matches, then sets nowIdx to -1 before opening
    /// the completion screen for achData.
    /// </summary>
    private void ShareEvent()
    {
        set_Selected();
        GUIAchievement.control.nowIdx = -1;
        GUIAchievement.control.ShowCompleteGUI(achData);
    }
}
