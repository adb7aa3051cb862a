/*
 * Holds the menu scene's working copy of the saved player data and acts as the shared instance
 * that other menu code reaches through MenuDataCenter.instance. Awake registers the instance.
 * Start builds one CharacterDataAdapter per GoodGuyTable key and merges in the owned PCs from
 * PlayerData.PCList. Start then restores the team, hands the highest team level to the equipment
 * store, fills the props slots and item bag, raises the load-complete flag and tells LevelLoader
 * to continue. The Save methods copy this state back into PlayerData, and SaveAllDataToXML then
 * persists it. The Money setter and TellOtherMenuAddCharacter notify subscribers through the two
 * delegate fields.
 */
using UnityEngine;
using System;

public class MenuDataCenter : MonoBehaviour
{
    public delegate void AddCharacterDelegate(int id);
    public delegate void ChangeMoneyDelegate();
    /// <summary>
    /// Invoked by TellOtherMenuAddCharacter with the character id.
    /// </summary>
    public AddCharacterDelegate addCharacterEvent;
    /// <summary>
    /// Fired by the Money setter after each write.
    /// </summary>
    public ChangeMoneyDelegate changeMoneyEvent;

    /// <summary>
    /// Only writes made through this setter raise changeMoneyEvent; code that changes
    /// PlayerData.money directly does not notify subscribers.
    /// </summary>
    public int Money
    {
        get
        {
            return PlayerData.money;
        }

        set
        {
            PlayerData.money = value;
            if (changeMoneyEvent != null)
            {
                changeMoneyEvent();
            }
        }
    }

    //team member infomation.
    [HideInInspector]
    public int[] teamInfoIndex = new int[] { -1, -1, -1, -1 };
    /// <summary>
    /// Returns the first team slot in use, for example 3 for {-1, 3, 5, -1}, or -1 when all four
    /// slots are empty.
    /// </summary>
    public int FirstTeamMemberInfoIndex
    {
        get
        {
            for (int i = 0; i < teamInfoIndex.Length; i++)
            {
                if (teamInfoIndex[i] != -1)
                {
                    return teamInfoIndex[i];
                }
            }
            return -1;
        }
    }

    //Prefab
    public CharacterDataAdapter CDAPrefab;
    /// <summary>
    /// Scene references. Start uses equipStore and playerItemBag. Awake may replace moneyStore with
    /// the component on the object tagged MoneyStore.
    /// </summary>
    public CharacterBuilder characterBuilder;
    public MoneyStore moneyStore;
    public EquipStore equipStore;
    public BigItemBag playerItemBag;

    /// <summary>
    /// One entry per GoodGuyTable key, whose array position equals that adapter's infoIndex. It
    /// stays null until Start runs, and also when the key array is null.
    /// </summary>
    private CharacterDataAdapter[] characterInfo;
    public CharacterDataAdapter[] CharacterInfo
    {
        get
        {
            return characterInfo;
        }
    }

    //parmeter
    [HideInInspector]
    public bool booLoadDataCompelet;
    /// <summary>
    /// Becomes true only at the end of Start, once characters, team, props and bag are all built.
    /// </summary>
    public bool LoadDataCompelet
    {
        get
        {
            return booLoadDataCompelet;
        }
    }

    /// <summary>
    /// NewDataChecker sets this once it has gathered new hero and skill messages, so that gathering
    /// runs only once for this data center.
    /// </summary>
    [HideInInspector]
    public bool newDataChecked;
    [HideInInspector]
    public bool needSaveData;

    /// <summary>
    /// Setting this also starts or stops the background music at once, through MenuSoundManager.
    /// </summary>
    public bool MusicState
    {
        get
        {
            return SystemData.isBGMEnable;
        }
        set
        {
            SystemData.isBGMEnable = value;
            if (SystemData.isBGMEnable)
            {
                MenuSoundManager.instance.PlayBackgroundMusic();
            }
            else
            {
                MenuSoundManager.instance.StopBackgroundMusic();
            }
        }
    }

    /// <summary>
    /// Unlike MusicState, this only stores the flag; nothing is played or stopped here.
    /// </summary>
    public bool VolumnState
    {
        get
        {
            return SystemData.isSoundEnable;
        }
        set
        {
            SystemData.isSoundEnable = value;
        }
    }

    public IItemBag PlayerBag
    {
        get
        {
            return playerItemBag;
        }
    }


    public IItemBag StoreBag
    {
        get
        {
            return equipStore.StoreItemBag;
        }
    }

    /// <summary>
    /// Parallel to PlayerData.props: a null entry stands for an empty slot, which PlayerData stores
    /// as -1.
    /// </summary>
    private IItemData[] propsSlot;
    public IItemData[] PropsSlot
    {
        get
        {
            return propsSlot;
        }
    }

    public int PassedMapID
    {
        get
        {
            return PlayerData.passedStage;
        }
    }

    public long PassedHiddenMapID
    {
        get
        {
            return PlayerData.passedHiddenStage;
        }
    }

    public LanguageManager.Language CurrentLanguage
    {
        get
        {
            return (LanguageManager.Language)SystemData.languageID;
        }
        set
        {
            SystemData.languageID = (int)value;
        }
    }

    /// <summary>
    /// Tutorial progress is kept by position: entry 1 belongs to the skill tutorial and entry 0 to
    /// the equipment tutorial.
    /// </summary>
    public TutorialChecker.TutorialCompletState SkillTutorialState
    {
        get
        {
            return (TutorialChecker.TutorialCompletState)PlayerData.tutorialCompleteState[1];
        }
    }
    public TutorialChecker.TutorialCompletState EquipTutorialState
    {
        get
        {
            return (TutorialChecker.TutorialCompletState)PlayerData.tutorialCompleteState[0];
        }
    }

    public static MenuDataCenter instance;

    /// <summary>
    /// Drops the delegates, the arrays and the static instance, so nothing keeps the destroyed
    /// scene's objects reachable.
    /// </summary>
    public void OnDestroy()
    {
        addCharacterEvent = null;
        changeMoneyEvent = null;
        if (propsSlot != null)
        {
            for (int i = 0; i < propsSlot.Length; i++)
            {
                propsSlot[i] = null;
            }
            propsSlot = null;
        }
        if (characterInfo != null)
        {
            for (int i = 0; i < characterInfo.Length; i++)
            {
                characterInfo[i] = null;
            }
            characterInfo = null;
        }
        moneyStore = null;
        instance = null;
    }

    private void Awake()
    {
        // The MoneyStore object is optional; without it, moneyStore keeps whatever was assigned in
        // the scene.
        GameObject moneyStoreGO = GameObject.FindGameObjectWithTag("MoneyStore");
        if (moneyStoreGO != null)
        {
            moneyStore = moneyStoreGO.GetComponent<MoneyStore>();
        }
        // Resets the time scale to normal speed and publishes this object as the shared instance
        // before any Start runs.
        Time.timeScale = 1;
        instance = this;
    }

    private void Start()
    {
        // Equipment tutorial state 0 becomes 1. At state -1, the first PC's first equipment is
        // taken off and put in the bag, unless the bag already holds it.
        if(PlayerData.tutorialCompleteState[0] == 0)
        {
            PlayerData.tutorialCompleteState[0] = 1;
        }
        else if(PlayerData.tutorialCompleteState[0] == -1)
        {
            if (PlayerData.PCList[0].EquipID[0] != -1)
            {
                if (!PlayerData.itemBag.Contains(PlayerData.PCList[0].EquipID[0]))
                {
                    PlayerData.itemBag.Add(PlayerData.PCList[0].EquipID[0]);
                }

                PlayerData.PCList[0].EquipID[0] = -1;
            }
        }

        
        // The skill tutorial state also moves from 0 to 1.
        if (PlayerData.tutorialCompleteState[1] == 0)
        {
            PlayerData.tutorialCompleteState[1] = 1;
        }

        // SetCharacterData must come before SetTeamMember, because the team lookup searches
        // characterInfo.
        SetCharacterData();
        SetTeamMember();
        // Finds the highest level in the team. For example, slots {2, -1, 0, -1} whose adapters
        // have levels 12 and 7 give 12, and an empty team gives 0.
        int maxLevel = 0;
        int index = 0;
        for (int i = 0; i < teamInfoIndex.Length; i++)
        {
            index = teamInfoIndex[i];
            if (index != -1 && characterInfo[index].Level > maxLevel)
            {
                maxLevel = characterInfo[index].Level;
            }
        }
        equipStore.set_PlayerData(maxLevel, PlayerData.passedStage, PlayerData.curSaveFileID);
        SetPlayerPropsSlot();
        SetPlayerItemBag();
        booLoadDataCompelet = true;

        // Without the expansion pack, PC levels are capped at 50.
        if(!VersionControl.UseExpansionPack)
        {
            PC.MaxLevel = 50;
        }
        // LevelLoader is told to continue only after every data structure above is built.
        LevelLoader.instance.LoadNext_AfterBuildMenuData();
    }

    /// <summary>
    /// The in-memory bag, props and team must be copied into PlayerData before SavePlayerData
    /// writes the file.
    /// </summary>
    public void SaveAllDataToXML()
    {
        SavePlayerItemBagData();
        SavePlayerPropsData();
        SaveTeamMember();
        PlayerData.SavePlayerData();
    }

    /// <summary>
    /// For each key, an adapter is created as a child of this object, and PlayerData.PCList is
    /// searched linearly by ChaID. A match makes the adapter owned, with pcIndex set to the PC's
    /// list position. With no match, the adapter gets a fresh PC filled with default data.
    /// </summary>
    private void SetCharacterData()
    {
        int[] keyArray = GoodGuyTable.keyArray;
        if (keyArray == null)
        {
            return;
        }
        characterInfo = new CharacterDataAdapter[keyArray.Length];

        bool find = false;
        int findIndex = 0;
        for (int i = 0; i < keyArray.Length; i++)
        {
            characterInfo[i] = Instantiate(CDAPrefab) as CharacterDataAdapter;
            characterInfo[i].transform.parent = transform;

            find = false;
            findIndex = 0;
            foreach (PC pc in PlayerData.PCList)
            {
                if (pc.ChaID == keyArray[i])
                {
                    find = true;
                    break;
                }
                findIndex++;
            }

            PC wPC = null;
            GoodGuy wGoodGuy = GoodGuyTable.get_GoodGuy(keyArray[i]);
            if (find) //find it!
            {
                wPC = PlayerData.PCList[findIndex];
                characterInfo[i].pcIndex = findIndex;
                characterInfo[i].BoughtState = true;
            }
            else
            {
                wPC = new PC();
                PlayerData.SetDefultPCData(wPC, keyArray[i], wGoodGuy);
            }

            characterInfo[i].infoIndex = i;
            characterInfo[i].playerCharacter = wPC;
            characterInfo[i].characterData = wGoodGuy;
            characterInfo[i].InitializeInfo();
        }
    }

    /// <summary>
    /// PlayerData.team holds pcIndex values. Each one is matched to the adapter with that pcIndex,
    /// and team slot i is filled with that adapter's infoIndex; -1 entries are skipped.
    /// </summary>
    private void SetTeamMember()
    {
        if (characterInfo == null)
        {
            return;
        }
        for (int i = 0; i < PlayerData.team.Length; i++)
        {
            for (int j = 0; j < characterInfo.Length; j++)
            {
                if (PlayerData.team[i] != -1 && characterInfo[j].pcIndex == PlayerData.team[i])
                {
                    SetTeamMemberData(i, characterInfo[j].infoIndex);
                }
            }
        }
    }

    /// <summary>
    /// Compacts the team. For example, teamInfoIndex {-1, 4, -1, 2} becomes team {pcIndex of 4,
    /// pcIndex of 2, -1, -1}.
    /// </summary>
    public void SaveTeamMember()
    {
        int index = 0;
        int count = 0;
        for (int i = 0; i < PlayerData.team.Length; i++)
        {
            PlayerData.team[i] = -1;
        }
        for (int i = 0; i < teamInfoIndex.Length; i++)
        {
            index = teamInfoIndex[i];
            if (index != -1)
            {
                PlayerData.team[count] = characterInfo[index].pcIndex;
                count++;
            }
        }
    }

    /// <summary>
    /// Marks the adapter as a team member and records it in team slot memberIndx.
    /// </summary>
    private void SetTeamMemberData(int memberIndx, int infoIndex)
    {
        characterInfo[infoIndex].TeamState = true;
        teamInfoIndex[memberIndx] = infoIndex;
    }

    /// <summary>
    /// Looks up each saved props id in EquipmentTable and leaves -1 entries as null slots.
    /// </summary>
    private void SetPlayerPropsSlot()
    {
        int length = PlayerData.props.Length;
        propsSlot = new IItemData[length];
        for (int j = 0; j < length; j++)
        {
            if (PlayerData.props[j] != -1)
            {
                propsSlot[j] = EquipmentTable.get_Equip(PlayerData.props[j]);
            }
        }
    }


    /// <summary>
    /// Writes each slot's ItemID back, or -1 for an empty slot. If the slots were never built, it
    /// only logs and leaves PlayerData.props unchanged.
    /// </summary>
    public void SavePlayerPropsData()
    {
        if (propsSlot == null)
        {
            Debug.Log("propsSlot == null");
            return;
        }

        for (int i = 0; i < propsSlot.Length; i++)
        {
            if (propsSlot[i] != null)
            {
                PlayerData.props[i] = propsSlot[i].ItemID;
            }
            else
            {
                PlayerData.props[i] = -1;
            }
        }
    }

    /// <summary>
    /// Each saved id is resolved through EquipmentTable and added to the bag in saved order.
    /// </summary>
    private void SetPlayerItemBag()
    {
        for (int i = 0; i < PlayerData.itemBag.Count; i++)
        {
            playerItemBag.add_ItemToBagWithBuffer(EquipmentTable.get_Equip(PlayerData.itemBag[i]));
        }
    }

    /// <summary>
    /// The saved list is cleared first, so a null result from the bag leaves it empty.
    /// </summary>
    public void SavePlayerItemBagData()
    {
        PlayerData.itemBag.Clear();

        int[] items = playerItemBag.GetTotalItemID();
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                PlayerData.itemBag.Add(items[i]);
            }
        }
        else
        {
            Debug.Log("items == null");
        }
    }

    /// <summary>
    /// These three helpers act on every adapter, so Start must have built characterInfo first.
    /// </summary>
    public void AllPeopleLearnTopSkill()
    {
        for (int i = 0; i < characterInfo.Length; i++)
        {
            characterInfo[i].LearnAllTopSkill();
        }
    }

    public void AllPeopleLearnDefaultSkill()
    {
        for (int i = 0; i < characterInfo.Length; i++)
        {
            characterInfo[i].LearnAllDefaultSkill();
        }
    }

    public void AllPeopleRecoverToDefaultSkill()
    {
        for (int i = 0; i < characterInfo.Length; i++)
        {
            characterInfo[i].RecoverSkillLearnState();
        }
    }

    /// <summary>
    /// Forwards the id to each handler subscribed to addCharacterEvent.
    /// </summary>
    public void TellOtherMenuAddCharacter(int id)
    {
        addCharacterEvent(id);
    }
}
