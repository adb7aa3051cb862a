/*
 * Sets up and drives a scripted in-game tutorial battle. Start waits for level loading and for
 * monsters under ChaData.ChaRoot[4], sets their move speed to 0 and moves the player characters
 * 1000 units along -z. It then collects GUI icons by child name, adjusts the dialog panel, sets
 * IsCompleteInitialize and starts DelaySetting. Tutorial steps use the public members to show
 * dialogs and hint text and to hide GUI parts, and LateUpdate reapplies the hide flags each frame.
 */
using UnityEngine;
using System.Collections;

//教學流程中的Proxy
public class TutorialGameFacade : MonoBehaviour
{
    /// <summary>
    /// characters and monsters are replaced in Start with the live objects, discarding any
    /// Inspector values.
    /// </summary>
    public CharaControl[] characters;
    public CharaControl[] monsters;
    public CharaControl[] boxes;

    public GameObject[] healIcons;
    public GameObject[] skillIcons;
    public GameObject[] propsIcons;
    public GameObject[] headIcons;

    public HideDialogButton hideDialogButton;

    [HideInInspector]
    public GameObject nextDialogButton;
    public FingerControl fingerControl;
    public SpriteTextWithShadow hintText;
    [HideInInspector]
    public bool IsCompleteInitialize = false;
    private int lastHintTextID = -1;
    private GUICamera guiCamera;
    private bool booHideHealIcons = false;
    private bool booHideSkillUI = false;
    private bool booHideNormalIcons = false;


    /// <summary>
    /// Only a flag: while it is true, LateUpdate deactivates all heal objects each frame, and
    /// setting it false does not reactivate them.
    /// </summary>
    public bool HideHealIcons
    {
        get { return booHideHealIcons; }
        set { booHideHealIcons = value; }
    }

    public bool HideSkillUI
    {
        get { return booHideSkillUI; }
        set
        {
            booHideSkillUI = value;
            // Showing happens at once, for the selected character; hiding is done by LateUpdate
            // each frame.
            if (!booHideSkillUI)
            {
                GUICamera.ShowGUI(2, characters[GetSelectingID()]);
            }
        }
    }

    public bool HideNormalIcons
    {
        get { return booHideNormalIcons; }
        set
        {
            booHideNormalIcons = value;
            // Showing restores state 1 and its icons; hiding disables GUI 1 once, not every frame.
            if (!booHideNormalIcons)
            {
                guiCamera.state_list[1].gameObject.SetActive(true);
                GUINormalIcons.SetIcon(true);
                GUINormalIcons.SetHealIcon(0);
                GUINormalIcons.SetHealIcon(1);
            }
            else
            {
                GUICamera.DisableGUI(1);
            }
        }
    }

    IEnumerator Start()
    {
        hintText.Hide(true);
        hintText.SetSmallPos(true);

        // Waits until loading reports exactly 1, then until at least one monster exists.
        while(LevelLoader.instance.LoadingValue != 1)
        {
            yield return 0;
        }

        int monsterNum = ChaData.ChaRoot[4].childCount;
        while (monsterNum == 0)
        {
            yield return 0;
            monsterNum = ChaData.ChaRoot[4].childCount;
        }
        monsters = new CharaControl[monsterNum];

        for (int i = 0; i < monsterNum; i++)
        {
            monsters[i] = ChaData.ChaRoot[4].GetChild(i).GetComponent<CharaControl>();
            monsters[i].GAME_MSpd = 0;
        }
        int playerNum = ChaData.charaControls.Length;
        characters = new CharaControl[playerNum];

        for (int i = 0; i < playerNum; i++)
        {
            characters[i] = ChaData.charaControls[i];
            characters[i].trans.position += Vector3.forward * -1000;
        }

        guiCamera = GUICamera.getGuiCamera().transform.GetComponent<GUICamera>();
        if (guiCamera != null)
        {
            // Icons are found by fixed child names under GUI states 2 and 1. A missing name throws
            // here, and initialization never completes.
            Transform guiSkillTrans = guiCamera.state_list[2].transform;
            skillIcons = new GameObject[3];
            skillIcons[0] = guiSkillTrans.FindChild("00").gameObject;
            skillIcons[1] = guiSkillTrans.FindChild("01").gameObject;
            skillIcons[2] = guiSkillTrans.FindChild("02").gameObject;

            Transform teamIconTrans = guiSkillTrans.FindChild("TeamIcon");
            healIcons = new GameObject[5];
            healIcons[0] = teamIconTrans.FindChild("00").gameObject;
            healIcons[1] = teamIconTrans.FindChild("01").gameObject;
            healIcons[2] = teamIconTrans.FindChild("02").gameObject;
            healIcons[3] = teamIconTrans.FindChild("03").gameObject;
            healIcons[4] = teamIconTrans.FindChild("HealFrame").gameObject;

            GUINormalIcons guiNormalIcons = guiCamera.state_list[1].GetComponent<GUINormalIcons>();
            propsIcons = new GameObject[3];
            propsIcons[0] = guiNormalIcons.ItemButton[0].gameObject;
            propsIcons[1] = guiNormalIcons.ItemButton[1].gameObject;
            propsIcons[2] = guiNormalIcons.ItemButton[2].gameObject;

            headIcons = new GameObject[4];
            headIcons[0] = guiNormalIcons.SelectButton[0].gameObject;
            headIcons[1] = guiNormalIcons.SelectButton[1].gameObject;
            headIcons[2] = guiNormalIcons.SelectButton[2].gameObject;
            headIcons[3] = guiNormalIcons.SelectButton[3].gameObject;
        }

        GUICamera.ShowGUI(4);
        fingerControl = Camera.main.GetComponent<FingerControl>();
        Transform tempObject = guiCamera.state_list[4].transform.FindChild("Button");
        if (tempObject != null)
        {
            tempObject.gameObject.SetActive(false);
        }
        // The plain Button is hidden and ButtonStringNext is kept for the steps; Return is raised
        // 5 units.
        nextDialogButton = guiCamera.state_list[4].transform.FindChild("ButtonStringNext").gameObject;
        tempObject = guiCamera.state_list[4].transform.FindChild("Return");
        if (tempObject != null)
        {
            tempObject.localPosition += Vector3.up * 5;
        }

        IsCompleteInitialize = true;

        StartCoroutine(DelaySetting());
    }

    void LateUpdate()
    {
        // Running in LateUpdate reapplies the hide after Update-time code has had its turn each
        // frame.
        if (booHideSkillUI)
        {
            GUICamera.DisableGUI(2);
        }
        if (booHideHealIcons)
        {
            for (int i = 0; i < healIcons.Length; i++)
            {
                healIcons[i].SetActive(false);
            }
        }
    }

    IEnumerator DelaySetting()
    {
        // Five seconds after setup every monster targets characters[0]. characters[1] drops to 85%
        // of its HP (1000 becomes 850) and its regeneration is set to 0, so at least two
        // characters are needed.
        yield return new WaitForSeconds(5);
        for (int i = 0; i < monsters.Length; i++)
        {
            if (monsters[i] != null)
            {
                monsters[i].actionTarget = characters[0];
            }
        }
        characters[1].GAME_Hp *= 0.85f;
        characters[1].GAME_Reg = 0;
    }

    private int GetSelectingID()
    {
        // Returns the last index whose GetSelected() is 0, or 0 when none is; if indices 1 and 3
        // are both 0, the result is 3.
        int selectingID = 0;
        for (int i = 0; i < characters.Length; i++)
        {
            if (characters[i].GetSelected() == 0)
            {
                selectingID = i;
            }
        }
        return selectingID;
    }

    public void CancelActionTarget(CharaControl curPlayer)
    {
        // If the target is one of the player characters, both HealChasTarget entries are reset to
        // -1; the target is cleared in every case.
        for (int i = 0; i < characters.Length; i++)
        {
            if (curPlayer.actionTarget == characters[i])
            {
                ChaData.HealChasTarget[0] = -1;
                ChaData.HealChasTarget[1] = -1;
                break;
            }
        }
        curPlayer.actionTarget = null;
    }

    public void ShowDialog(int dialogID, int strID, int characterIconID)
    {
        GUIDialog.ShowString(characterIconID + 1, strID, dialogID, characterIconID);
        hideDialogButton.Hide(false);
    }

    public void HideDialog()
    {
        GUIDialog.DisableAllString();
    }

    public void SetHintText(int textID)
    {
        // -1 hides the hint. Other IDs show it and reload the text only when the ID differs from
        // the last one, which is kept across hides.
        if (textID == -1)
        {
            if (!hintText.IsHidden())
            {
                hintText.Hide(true);
            }
            return;
        }
        if (hintText.IsHidden())
        {
            hintText.Hide(false);
        }

        if (textID == lastHintTextID)
        {
            return;
        }
        lastHintTextID = textID;
        hintText.Text = TextTable.get_DialogTextByID(textID);
    }

    public void LinkDialogEvent(HideDialogButton.HideDialogEvent hideEvent)
    {
        // Replaces any earlier handler instead of adding to it.
        hideDialogButton.hideDialogEvent = hideEvent;
    }

    public void CancleDialogEvent()
    {
        hideDialogButton.hideDialogEvent = null;
    }

    public void AddProps(int propsID, int slotIndex)
    {
        PlayerData.props[slotIndex] = propsID;
        int iconID = EquipmentTable.get_Equip(propsID).iconID;
        // iconID is split as iconID / 100 and iconID % 100, so 1203 gives (12, 3).
        propsIcons[slotIndex].renderer.material.mainTexture = GetIcon.GetEquipIcon(iconID / 100, iconID % 100);
    }

    public void HideSpecificHeadIcon(int iconID)
    {
        // IDs at or past the array length only log a warning.
        if (iconID >= headIcons.Length)
        {
            Debug.LogWarning("iconID > headIcons.Length");
            return;
        }
        else
        {
            headIcons[iconID].SetActive(false);
        }
    }

    public void HideHeadIcon(int id, bool hideState)
    {
        // Unlike HideSpecificHeadIcon, this keeps the object active and toggles its renderers,
        // including those on inactive children.
        MeshRenderer[] mrs = headIcons[id].GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < mrs.Length; i++)
        {
            mrs[i].enabled = !hideState;
        }
    }

    public void DisableCharacterSelection()
    {
        StateControl.finger.SelectAll(-1);
    }
}
