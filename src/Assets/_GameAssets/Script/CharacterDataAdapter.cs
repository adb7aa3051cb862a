/*
 * Combines a character's fixed definition (characterData) with the player's own record
 * (playerCharacter) to work out displayed stats and to manage equipment and skill slots.
 * InitializeInfo must run first. It fills wearingEquipData from the player's equip IDs, rebuilds
 * SkillBag, fills the in-use skill arrays, and then caches the attack and defense parts that come
 * from level, equipment and passive skills. The stat properties read those cached parts and loop
 * over the passive and equipment arrays, so both arrays must exist before any stat is read. The
 * mutators write both the cached item arrays and the player's ID arrays, with -1 marking an empty
 * slot, and refresh whichever cache they affect.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterDataAdapter : MonoBehaviour
{
	/// <summary>
	/// SetSkillBag empties this bag and refills it with every learned or default skill found in its
	/// table, so it must be assigned before InitializeInfo.
	/// </summary>
	public BigItemBag SkillBag;
	[HideInInspector]
	public GoodGuy characterData;// for display
	[HideInInspector]
	public PC playerCharacter; //player
	[HideInInspector]
	public IItemData[] activeSkillData;
	[HideInInspector]
	public IItemData[] passiveSkillData;
	[HideInInspector]
	public IItemData[] wearingEquipData;
	
	/// <summary>
	/// ModelID returns this when characterData is null.
	/// </summary>
	public int infoIndex;
	/// <summary>
	/// Each cached part goes stale until its matching update runs: UpdateLevelAtkDef for the level
	/// part, UpdateEquipAtkDef for equipment and UpdateSkillAtkDef for skills.
	/// </summary>
	float _atkLevelValue;
	float _atkEquipValue;
	float _atkSkillValue;
	float _defEquipValue;
	float _defLevelValue;
	float _defSkillValue;
	/// <summary>
	/// SetSkillBag rebuilds these to match the learned arrays slot for slot. RecordLearnedSkill,
	/// LearnAllDefaultSkill and LearnAllTopSkill index them, so SetSkillBag must have run first.
	/// </summary>
	int[] _defaultActiveSkillID;
	int[] _defaultPassiveSkillID;
	bool _booBoughtState;//買否
	bool _teamState;

	public int IconID{
		get{
			return (characterData == null)? 0 : characterData.iconID;
		}
	}
	
	public int HireCondition{
		get{		
			return (characterData == null)? 0 : characterData.hireConditionID;
		}
	}
	
	public int HireProperty{
		get{		
			return (characterData == null)? 0 : characterData.hireConditionProperty;
		}
	}
	/// <summary>
	/// Chooses the model by level. For example, with secondClassLevel 20 and thirdClassLevel 40,
	/// level 25 gives secondClassModelID. When characterData is set, playerCharacter must be
	/// non-null.
	/// </summary>
	public int ModelID{
		get {
			if(characterData != null)
			{
				if(playerCharacter.Level < characterData.secondClassLevel)
					return characterData.modelID;
				else if(playerCharacter.Level < characterData.thirdClassLevel)
					return characterData.secondClassModelID;
				else 
					return characterData.thirdClassModelID;
			}
			else
				return infoIndex;
		}
	}
	
	public int Level{
		get{return (playerCharacter == null)?0:playerCharacter.Level;}
		// Writes are ignored when there is no player. Otherwise the level part of attack and
		// defense is recomputed right away.
		set{
			if(playerCharacter != null)
			{
				playerCharacter.Level = value;
				UpdateLevelAtkDef();
			}
		}
	}
	public int ProtectValue{
		get{
			// Each positive PercentDEF then multiplies the sum. For example, skill 10, equip 20
			// and level -30 give 10+20+30=60, and a PercentDEF of 1.5 turns that into 90,
			// truncated to an int.
			float tempResult =_defSkillValue+ _defEquipValue + Mathf.Abs(_defLevelValue);
			for(int i = 0, length = passiveSkillData.Length; i < length; i++)
			{
				if(passiveSkillData[i] != null && passiveSkillData[i].PercentDEF > 0.0f)
					 tempResult *= passiveSkillData[i].PercentDEF;
			}			
			return (int) tempResult;
		}
	}
	
	public int AttackValue{
		get
		{
			// Here the absolute value covers the skill plus level sum, and equipment is added
			// afterward. For example, skill 5, level 15 and equip 10 give 30, and a PercentATK of
			// 1.2 gives 36.
			float tempResult = Mathf.Abs(_atkSkillValue+_atkLevelValue ) + _atkEquipValue;
			for(int i = 0, length = passiveSkillData.Length; i < length; i++)
			{
				if(passiveSkillData[i] != null && passiveSkillData[i].PercentATK > 0.0f)
					tempResult *= passiveSkillData[i].PercentATK;
			}
			return (int)tempResult;
		}
	}
	
	public float AttackSpeed{
		get{
			if(characterData == null)
				return 0.0f;
			float tempResult = characterData.aSpd;
			// One loop walks the passive and equipment arrays together up to the longer length,
			// and it bounds-checks each index so arrays of different sizes still work. Every
			// non-null entry adds its bonus to the base value.
			for(int i = 0, length = passiveSkillData.Length,j = 0, length2 = wearingEquipData.Length; i < length || j < length2; i++,j++)
			{
				if(i < length && passiveSkillData[i] != null)
					tempResult += passiveSkillData[i].AddAttackSpeed;
				if(j < length2 && wearingEquipData[j] != null)
					tempResult += wearingEquipData[j].AddAttackSpeed;				
			}
			return tempResult;				
		}
	}
	
	public float AttackRange{
		get{
			if(characterData == null)
				return 0.0f;
			float tempResult = characterData.aRange;
			for(int i = 0, length = passiveSkillData.Length,j = 0, length2 = wearingEquipData.Length; i < length || j < length2; i++,j++)
			{
				if(i < length && passiveSkillData[i] != null)
					tempResult += passiveSkillData[i].AddAttackRange;
				if(j < length2 && wearingEquipData[j] != null)
					tempResult += wearingEquipData[j].AddAttackRange;				
			}
			return tempResult;
		}
	}
	
	public float MoveSpeed{
		get{
			if(characterData == null)
				return 0.0f;
			float tempResult = characterData.move;
			for(int i = 0, length = passiveSkillData.Length,j = 0, length2 = wearingEquipData.Length; i < length || j < length2; i++,j++)
			{
				if(i < length && passiveSkillData[i] != null)
					tempResult += passiveSkillData[i].AddMoveSpeed;
				if(j < length2 && wearingEquipData[j] != null)
					tempResult += wearingEquipData[j].AddMoveSpeed;				
			}
			// The summed move value is divided by 80, so a base of 160 with no bonuses returns 2.
			return tempResult / 80;
		}
	}
	
	public float Crit{
		get{
			if(characterData == null)
				return 0.0f;
			float tempResult = characterData.crit;
			for(int i = 0, length = passiveSkillData.Length,j = 0, length2 = wearingEquipData.Length; i < length || j < length2; i++,j++)
			{
				if(i < length && passiveSkillData[i] != null)
					tempResult += passiveSkillData[i].AddCrit;
				if(j < length2 && wearingEquipData[j] != null)
					tempResult += wearingEquipData[j].AddCrit;				
			}
			return tempResult;
		}
	}
	
	public float CritDamage
	{
		get{
			if(characterData == null)
				return 0.0f;
			float tempResult = characterData.critD;
			for(int i = 0, length = passiveSkillData.Length,j = 0, length2 = wearingEquipData.Length; i < length || j < length2; i++,j++)
			{
				if(i < length && passiveSkillData[i] != null)
					tempResult += passiveSkillData[i].AddCritDamage;
				if(j < length2 && wearingEquipData[j] != null)
					tempResult += wearingEquipData[j].AddCritDamage;				
			}
			return tempResult;
		}
	}
	
	public float REG
	{
		get{
			if(characterData == null)
				return 0.0f;
			float tempResult = characterData.reg;
			for(int i = 0, length = passiveSkillData.Length,j = 0, length2 = wearingEquipData.Length; i < length || j < length2; i++,j++)
			{
				if(i < length && passiveSkillData[i] != null)
					tempResult += passiveSkillData[i].AddREG;
				if(j < length2 && wearingEquipData[j] != null)
					tempResult += wearingEquipData[j].AddREG;				
			}
			return tempResult;
		}
	}
	
	public float POW
	{
		get{
			if(characterData == null)
				return 0.0f;
			float tempResult = characterData.pow;
			for(int i = 0, length = passiveSkillData.Length,j = 0, length2 = wearingEquipData.Length; i < length || j < length2; i++,j++)
			{
				if(i < length && passiveSkillData[i] != null)
					tempResult += passiveSkillData[i].AddPOW;
				if(j < length2 && wearingEquipData[j] != null)
					tempResult += wearingEquipData[j].AddPOW;				
			}
			return tempResult;			
		}
	}
	
	public float Weight
	{
		get{
			if(characterData == null)
				return 0.0f;
			float tempResult = characterData.weight;
			for(int i = 0, length = passiveSkillData.Length,j = 0, length2 = wearingEquipData.Length; i < length || j < length2; i++,j++)
			{
				if(i < length && passiveSkillData[i] != null)
					tempResult += passiveSkillData[i].AddWGT;
				if(j < length2 && wearingEquipData[j] != null)
					tempResult += wearingEquipData[j].AddWGT;				
			}
			return tempResult;
		}
	}
	
	public int Price{
		get{
			return (characterData != null) ? characterData.hireCash : 0;
		}
	}
	
	/// <summary>
	/// Gives progress toward the next level as EXPNow / NextEXP[Level]; for example, 50 of 200
	/// returns 0.25. It returns 1 at MaxLevel, past the end of the table or on a zero entry, and 0
	/// when there is no player.
	/// </summary>
	public float EXP
	{
		get{
			if(playerCharacter != null)
			{
				if(playerCharacter.Level < PC.MaxLevel)
				{	
					if(playerCharacter.Level < EXPLists.NextEXP.Length)
					{
						if(EXPLists.NextEXP[playerCharacter.Level] != 0)
							return (playerCharacter.EXPNow*1.0f / EXPLists.NextEXP[playerCharacter.Level]);
					}
				}
				return 1.0f;
			}
			return 0.0f;
		}
	}
	
	public float HP{
		get{
			if(characterData != null)
			{
				// Base hp plus level times hpUp, with each positive PercentHP multiplying the
				// result. For example, hp 100, level 10 and hpUp 5 give 150.
				float tempResult = characterData.hp + (playerCharacter.Level * characterData.hpUp);
				for(int i = 0, length = passiveSkillData.Length; i < length; i++)
				{
					if(passiveSkillData[i] != null && passiveSkillData[i].PercentHP > 0.0f)
					{	 tempResult *= passiveSkillData[i].PercentHP;}
				}
				return tempResult;
			}
			else
				return 0.0f;					
		}
	}
	
	public int CareerID
	{
		get{
			return (characterData != null) ? characterData.classID:0;
		}
	}
	
	/// <summary>
	/// Returns the player's own array, so writes through it, as in ClearAllSkill, change the player
	/// record.
	/// </summary>
	public int[] LearnedActiceSkills
	{
		get{return playerCharacter.LearnedActiveSkills;}
	}
	public int[] LearnedPassiveSkills
	{
		get{return playerCharacter.LearnedPassiveSkills;}
	}
	
	public bool BoughtState{
		get{return _booBoughtState;}
		set{_booBoughtState = value;}
	}
	
	public bool TeamState{
		get{return _teamState;}
		set{_teamState = value;}
	}
	#region operation
	public IItemData Get_WearingEquip(int kindID)
	{
		// A kindID at or past the end of the array returns null instead of throwing.
		return (kindID < wearingEquipData.Length)? wearingEquipData[kindID] : null;
	}
	
	public SelectingInfo GetSelectingInfo()
	{
		SelectingInfo selectingInfo = new SelectingInfo();
		selectingInfo.name = TextTable.get_CharacterTextByID(characterData.nameID);
		// The class name in parentheses follows the current Level, using the same thresholds as
		// ModelID.
		selectingInfo.name += "(" + TextTable.get_CharacterTextByID(GetCharacterClassName(Level)) + ")";
		selectingInfo.discripText = TextTable.get_CharacterTextByID(characterData.discripID);
		return selectingInfo;
	}
	private int GetCharacterClassName(int intLevel)
	{
		if(intLevel < characterData.secondClassLevel)
			return characterData.firstClassNameID;
		else if(intLevel < characterData.thirdClassLevel)
			return characterData.secondClassNameID;
		else 
			return characterData.thirdClassNameID;
	}

	void OnDestroy()
	{
		characterData = null;
		playerCharacter = null;		
		for (int i = 0; i < wearingEquipData.Length; i++) {
			wearingEquipData[i] = null;			
		}
		wearingEquipData = null;
		for (int j = 0; j < activeSkillData.Length; j++) {
			activeSkillData[j] = null;			
		}
		activeSkillData = null;
		for (int k = 0; k < passiveSkillData.Length; k++) {
			passiveSkillData[k] = null;			
		}
		passiveSkillData = null;
		SkillBag = null;
	}

	/// <summary>
	/// The order matters. The atk/def caches are summed from the equipment and passive arrays, so
	/// those arrays are filled first. SetSkillBag builds the defaults and newLearndSkills that
	/// SetUsingSkill reads.
	/// </summary>
	public void InitializeInfo()
	{
		SetWearingEquipItem();
		SetSkillBag();
		SetUsingSkill();
		UpdateLevelAtkDef();
		UpdateEquipAtkDef();
		UpdateSkillAtkDef();
	}
	
	/// <summary>
	/// Restarts from zero and adds AddAttack and AddProtect from each worn item that is not null.
	/// </summary>
	public void UpdateEquipAtkDef()
	{
		_atkEquipValue = 0.0f;
		_defEquipValue = 0.0f;
		
		for (int i = 0, length = wearingEquipData.Length; i < length; i++) {
			if(wearingEquipData[i] != null && wearingEquipData[i] != null)
			{	_atkEquipValue	+= wearingEquipData[i].AddAttack;
				_defEquipValue += wearingEquipData[i].AddProtect;
			}	
		}
	}
	
	public void UpdateLevelAtkDef()
	{
		_atkLevelValue = 0.0f;
		_defLevelValue = 0.0f;
		int level = playerCharacter.Level;
		// For example, atk 10 with atkUp 2 at level 5 gives 20.
		_atkLevelValue = characterData.atk + (level * characterData.atkUp);
		_defLevelValue = characterData.def + (level * characterData.defUp);
	}
	
	/// <summary>
	/// Only passive skills feed the cached attack and defense; active skills do not.
	/// </summary>
	public void UpdateSkillAtkDef()
	{
		_atkSkillValue = 0.0f;
		_defSkillValue = 0.0f;
		for(int i = 0, length = passiveSkillData.Length; i < length; i++)
		{
			if(passiveSkillData[i] != null)
			{
				_atkSkillValue  += passiveSkillData[i].AddAttack;
				_defSkillValue += passiveSkillData[i].AddProtect;
			}
		}
	}
	
	private void SetWearingEquipItem()//穿戴裝備初始設定
	{		
		// The array is allocated only when missing, sized by EquipID. A -1 ID leaves its slot
		// untouched; any other ID is looked up in the equipment table.
		int equipSlotAmount = playerCharacter.EquipID.Length;
		
		if(wearingEquipData == null)
		{	wearingEquipData = new Equipment[equipSlotAmount];}
		int itemID = -1;
		for(int i = 0; i < equipSlotAmount ; i++)
		{
			itemID = playerCharacter.EquipID[i];
			if(itemID != -1)
			{
				wearingEquipData[i] = EquipmentTable.get_Equip(itemID);
			}
		}
	}
	
	private void AddSkillToBag(int[] learnedSkills, int[] defaulSkill, bool isActiveSkill)
	{
		// A -1 learned entry falls back to the default at the same index, so both arrays need
		// matching lengths. A skill that isn't in its table is skipped. A skill that can't be
		// bought, with ObjectLevel at or below the player's level, is written back as learned.
		// When it came from a default and the player's level exceeds characterData.level, it is
		// also queued in newLearndSkills. Every resolved skill goes into the bag, learned or not.
		int skillID = -1;
		for(int i = 0, length = learnedSkills.Length; i < length; i++)
		{
			skillID = learnedSkills[i];
			if(skillID == -1)
				skillID = defaulSkill[i];
		
			IItemData temSkill;
			if(isActiveSkill)
				temSkill = ActiveSkillTable.get_ActiveSkill(skillID);
			else 
				temSkill = PassiveSkillTable.get_PassiveSkill(skillID);
			
			if(temSkill == null)
				continue;
			if(!temSkill.EnableBuy && temSkill.ObjectLevel <= playerCharacter.Level)
			{			
				if( learnedSkills[i] != skillID 
					&& playerCharacter.Level > characterData.level
					&& newLearndSkills != null)
				{
					newLearndSkills.Add(temSkill);
				}
				learnedSkills[i]  = skillID;
			}
			SkillBag.add_ItemToBag(temSkill);
		}
	}
	
	public void SetSkillBag()//技能設定
	{	
		// Slots past the sixth get a default of -1 from GetGoodGuyActiveSkill and
		// GetGoodGuyPassiveSkill.
		SkillBag.clear_AllItems();
		int skillIDAmount = 0;
		skillIDAmount = playerCharacter.LearnedActiveSkills.Length;
		_defaultActiveSkillID = new int[skillIDAmount];
		for(int i = 0; i < skillIDAmount; i++)
		{
			_defaultActiveSkillID[i] = GetGoodGuyActiveSkill(i);
		}
		
		AddSkillToBag(playerCharacter.LearnedActiveSkills, this._defaultActiveSkillID, true);				
		
		skillIDAmount = playerCharacter.LearnedPassiveSkills.Length;
		_defaultPassiveSkillID = new int[skillIDAmount];
		for(int j = 0; j < skillIDAmount; j++)
		{
			_defaultPassiveSkillID[j] = GetGoodGuyPassiveSkill(j);
		}
		AddSkillToBag(playerCharacter.LearnedPassiveSkills, this._defaultPassiveSkillID, false);		
	}
	
	
	public void SetUsingSkill()//設定主動與受動技能
	{ 
		// Both the active and the passive arrays take this count, so PassiveSkills must be at
		// least as long as ActiveSkills.
		int equipSlotAmount = playerCharacter.ActiveSkills.Length;
		if(activeSkillData != null)
		{
			for(int j = 0; j < activeSkillData.Length; j++)
			{			
				activeSkillData[j] = null;
			}
			activeSkillData = null;
		}
		if(passiveSkillData != null)
		{
			for(int i = 0; i < passiveSkillData.Length; i++)
			{
				passiveSkillData[i] = null;
			}
			passiveSkillData = null;
		}
		if(activeSkillData == null)
		{	activeSkillData = new IItemData[equipSlotAmount];}
		if(passiveSkillData == null)
		{	passiveSkillData = new IItemData[equipSlotAmount];}
		// Each queued skill goes into the first -1 slot. IDs of 100000 or more go to PassiveSkills
		// and the rest to ActiveSkills. A skill with no free slot is dropped.
		if(newLearndSkills != null)
		{
			for(int i=0; i <newLearndSkills.Count; i++)
			{//insert new learned skill into empty slot					
					if(newLearndSkills[i].ItemID >= 100000)
					{//passive						
						for(int j = 0; j < playerCharacter.PassiveSkills.Length; j++)
						{
							if(playerCharacter.PassiveSkills[j] == -1)
							{
								playerCharacter.PassiveSkills[j] = newLearndSkills[i].ItemID;
								break;
							}									
						}						
					}
					else
					{//active						
						for(int j = 0; j < playerCharacter.ActiveSkills.Length; j++)
						{
							if(playerCharacter.ActiveSkills[j] == -1)
							{
								playerCharacter.ActiveSkills[j] = newLearndSkills[i].ItemID;
								break;
							}				
						}
					}
			}
		}
		
		// When not bought, the use slots are overwritten with learned skills packed from index 0,
		// skipping -1. For example, learned [5,-1,7] becomes slots [5,7,…]. Slots past the packed
		// count keep their old IDs.
		if(!_booBoughtState)
		{
			int index = 0;
			for(int k = 0; k < this.LearnedActiceSkills.Length; k++)
			{				
				if(LearnedActiceSkills[k] != -1 && index < equipSlotAmount)
				{
					playerCharacter.ActiveSkills[index] = LearnedActiceSkills[k];
					index++;
				}
			}
			index = 0;
			for(int k = 0; k < this.LearnedPassiveSkills.Length; k++)
			{
				if(LearnedPassiveSkills[k] != -1 && index < equipSlotAmount)
				{
					playerCharacter.PassiveSkills[index] = LearnedPassiveSkills[k];
					index++;
				}
			}
		}		
		
		// Finally, each non -1 slot ID is resolved into its item through the matching skill table.
		for(int i = 0; i < equipSlotAmount ; i++)
		{
			if(playerCharacter.ActiveSkills[i] != -1)
			{
				activeSkillData[i] = ActiveSkillTable.get_ActiveSkill(playerCharacter.ActiveSkills[i]);								
 			}
			if(playerCharacter.PassiveSkills[i] != -1)
			{
				passiveSkillData[i] = PassiveSkillTable.get_PassiveSkill(playerCharacter.PassiveSkills[i]);
			}
		}
	}
	
	//回報習得技能
	public int RecordLearnedSkill(IItemData skill, bool upgrade)
	{
		// The arrays are chosen by skill type. An upgrade swaps the slot holding ItemID for
		// PlusOKID. A new skill writes ItemID into the slot whose default matches. The matched
		// index is returned, or 0 when nothing matched, which looks the same as slot 0.
		int index = 0;
		int[] playerLearned = playerCharacter.LearnedActiveSkills;
		int[] defaultLearned = this._defaultActiveSkillID;
		if(skill.ItemType == ItemTable.ItemType.PassiveSkill)
		{
			playerLearned = playerCharacter.LearnedPassiveSkills;
			defaultLearned = this._defaultPassiveSkillID;
		}
		if(upgrade)
		{
			for(int i = 0; i < playerLearned.Length; i++)
			{			
				if(playerLearned[i] == skill.ItemID)
				{				
					playerLearned[i] = skill.PlusOKID;			
					index = i;
					break;
				}
			}	
			
		}
		else//new learned skill
		{
			for(int i = 0; i < defaultLearned.Length; i++)
			{
				if(defaultLearned[i] == skill.ItemID)
				{
					playerLearned[i] = skill.ItemID;
					index = i;
					break;
				}
			}
		}		
		return index;
	}
	
	public void RecoverSkillLearnState()
	{			playerCharacter.LearnedActiveSkills[0] = characterData.activeSkill1ID;
			for(int i = 1; i < playerCharacter.LearnedActiveSkills.Length; i++)
			{
				playerCharacter.LearnedActiveSkills[i] = -1;
			}
			playerCharacter.LearnedPassiveSkills[0] = characterData.passiveSkill1ID;
			for(int i = 1; i < playerCharacter.LearnedPassiveSkills.Length; i++)
			{
				playerCharacter.LearnedPassiveSkills[i] = -1;
			}
		SetSkillBag();
		// ClearUsingSkill ends with SetUsingSkill, which can repack learned skills when not
		// bought. The slot-0 lines below then set slot 0 directly.
		ClearUsingSkill();
		playerCharacter.ActiveSkills[0] = playerCharacter.LearnedActiveSkills[0];
		activeSkillData[0] = ActiveSkillTable.get_ActiveSkill(playerCharacter.ActiveSkills[0]);
		playerCharacter.PassiveSkills[0] = playerCharacter.LearnedPassiveSkills[0];
		passiveSkillData[0] = PassiveSkillTable.get_PassiveSkill(playerCharacter.PassiveSkills[0]);
	
	}
	
	/// <summary>
	/// Sets every player slot ID to -1 and drops both arrays. The closing SetUsingSkill allocates
	/// them again, so the arrays are non-null afterward.
	/// </summary>
	private void ClearUsingSkill()
	{		
		for(int i = 0; i < playerCharacter.ActiveSkills.Length; i++)
		{
			playerCharacter.ActiveSkills[i] = -1;
		}
		for(int i = 0; i < playerCharacter.PassiveSkills.Length; i++)
		{
			playerCharacter.PassiveSkills[i] = -1;
		}	
		for(int j = 0; j < activeSkillData.Length; j++)
		{			
			activeSkillData[j] = null;
		}
		activeSkillData = null;
		for(int i = 0; i < passiveSkillData.Length; i++)
		{
			passiveSkillData[i] = null;
		}
		passiveSkillData = null;
		SetUsingSkill();
	}	
	
	/// <summary>
	/// For each slot, the old learned ID is swapped for the default wherever it is equipped, and
	/// the default is then marked as learned. The bag and slots are rebuilt last.
	/// </summary>
	public void LearnAllDefaultSkill()
	{
		for(int i = 0; i < playerCharacter.LearnedActiveSkills.Length ; i++)
		{
			ChangeUsingSkillID(playerCharacter.LearnedActiveSkills[i], _defaultActiveSkillID[i], 
			                   ItemTable.ItemType.ActiveSkill);
			playerCharacter.LearnedActiveSkills[i] = _defaultActiveSkillID[i] ;
		}
		for(int i = 0; i < playerCharacter.LearnedPassiveSkills.Length ; i++)
		{
			ChangeUsingSkillID(playerCharacter.LearnedPassiveSkills[i], _defaultPassiveSkillID[i], 
			                   ItemTable.ItemType.PassiveSkill);
			playerCharacter.LearnedPassiveSkills[i] = _defaultPassiveSkillID[i] ;
		}
		SetSkillBag();
		SetUsingSkill();
	}
	
	/// <summary>
	/// Only the first matching use slot changes. An old ID of -1 is ignored, so empty slots are
	/// never filled here.
	/// </summary>
	private void ChangeUsingSkillID(int oldSkillID, int newSkillID, ItemTable.ItemType skillType)
	{
		if(skillType == ItemTable.ItemType.ActiveSkill)
		{
			if(oldSkillID != -1)
			{
				for(int i = 0; i < playerCharacter.ActiveSkills.Length; i++)
				{
					if(playerCharacter.ActiveSkills[i] == oldSkillID)
					{
						playerCharacter.ActiveSkills[i] = newSkillID;
						break;
					}
				}
			}
		}
		else
		{
			if(oldSkillID != -1)
			{
				for(int i = 0; i < playerCharacter.PassiveSkills.Length; i++)
				{
					if(playerCharacter.PassiveSkills[i] == oldSkillID)
					{
						playerCharacter.PassiveSkills[i] = newSkillID;
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Works like LearnAllDefaultSkill but uses the last skill in each default's upgrade chain.
	/// </summary>
	public void LearnAllTopSkill()
	{
		int topSkillID = 0;
		for(int i = 0; i < playerCharacter.LearnedActiveSkills.Length ; i++)
		{
			
			topSkillID = FindTopSkill(_defaultActiveSkillID[i], ItemTable.ItemType.ActiveSkill);
			ChangeUsingSkillID(playerCharacter.LearnedActiveSkills[i], topSkillID, ItemTable.ItemType.ActiveSkill);
			playerCharacter.LearnedActiveSkills[i] = topSkillID;
		}
		for(int i = 0; i < playerCharacter.LearnedPassiveSkills.Length ; i++)
		{
			topSkillID = FindTopSkill(_defaultPassiveSkillID[i], ItemTable.ItemType.PassiveSkill);
			ChangeUsingSkillID(playerCharacter.LearnedPassiveSkills[i], topSkillID, ItemTable.ItemType.PassiveSkill);
			playerCharacter.LearnedPassiveSkills[i] = topSkillID;
		}
		SetSkillBag();
		SetUsingSkill();
	}
	
	/// <summary>
	/// Follows PlusOKID while EnablePlus holds. For example, if 10 and 11 can be upgraded and 12
	/// can't, default 10 returns 12. It returns 0 when the default isn't in the table. Every ID in
	/// the chain must resolve.
	/// </summary>
	private int FindTopSkill(int defaultSkillID, ItemTable.ItemType skillType)
	{
		int topID = 0;
		bool  enable = false;
		IItemData temSkill;
		if(skillType == ItemTable.ItemType.ActiveSkill)
		{
			temSkill = ActiveSkillTable.get_ActiveSkill(defaultSkillID);
			if(temSkill != null)
			{
				enable = (!temSkill.EnablePlus);
				topID = enable ? defaultSkillID : temSkill.PlusOKID;
				while(!enable)
				{
					temSkill = ActiveSkillTable.get_ActiveSkill(topID);
					enable  = (!temSkill.EnablePlus);
					if(!enable)
						topID = temSkill.PlusOKID;
				}
			}
			
		}
		else 
		{
			temSkill = PassiveSkillTable.get_PassiveSkill(defaultSkillID);
			if(temSkill != null)
			{
				enable = (!temSkill.EnablePlus);
				topID = enable ? defaultSkillID : temSkill.PlusOKID;
				while(!enable)
				{
					temSkill = PassiveSkillTable.get_PassiveSkill(topID);
					enable  = (!temSkill.EnablePlus);
					if(!enable)
						topID = temSkill.PlusOKID;
				}
			}
			
		}
		return topID;
	}
	
	private int GetGoodGuyActiveSkill(int indexOfSkillBag)
	{
		// Maps slots 0 to 5 to the six defined skill fields and anything else to -1.
		switch(indexOfSkillBag)
		{
		case 0: return characterData.activeSkill1ID;
		case 1: return characterData.activeSkill2ID;
		case 2: return characterData.activeSkill3ID;
		case 3: return characterData.activeSkill4ID;		
		case 4: return characterData.activeSkill5ID;		
		case 5: return characterData.activeSkill6ID;							
		default: return -1;	
		}
	}
	
	private int GetGoodGuyPassiveSkill(int indexOfSkillBag)
	{
		switch(indexOfSkillBag)
		{
		case 0: return characterData.passiveSkill1ID;
		case 1: return characterData.passiveSkill2ID;
		case 2: return characterData.passiveSkill3ID;
		case 3: return characterData.passiveSkill4ID;		
		case 4: return characterData.passiveSkill5ID;		
		case 5: return characterData.passiveSkill6ID;							
		default: return -1;	
		}
	}
	
	public void ChangeWearingEquip(IItemData itemData)
	{
		// A null item is ignored. KindID picks the slot in both the cached array and EquipID, and
		// the equipment cache is then refreshed.
		if(itemData == null)
			return;
		this.wearingEquipData[itemData.KindID] = itemData;
		playerCharacter.EquipID[itemData.KindID] = itemData.ItemID;
		
		UpdateEquipAtkDef();
	}
	
	public void ClearWearingEquip(int kindID)
	{
		this.wearingEquipData[kindID] = null;
		playerCharacter.EquipID[kindID] = -1;		
		UpdateEquipAtkDef();
	}
	
	public void Set_ActiveSkill(int index, IItemData skillData)
	{
		// A null skill stores -1. The skill cache is not refreshed because active skills do not
		// feed attack or defense.
		this.activeSkillData[index] = skillData;
		if(skillData != null)
			playerCharacter.ActiveSkills[index] = skillData.ItemID;
		else
			playerCharacter.ActiveSkills[index] = -1;
	}
	
	public void Set_PassiveSkill(int index, IItemData skillData)
	{
		this.passiveSkillData[index] = skillData;
		if(skillData != null)
			playerCharacter.PassiveSkills[index] = skillData.ItemID;
		else
			playerCharacter.PassiveSkills[index] = -1;	
		// Refreshed here because passive skills feed the cached attack and defense.
		UpdateSkillAtkDef();
	}
	/// <summary>
	/// Holds this player's position in PlayerData.PCList, and stays -1 until RegisterToPCList runs.
	/// </summary>
	public  int pcIndex = -1;
	public void RegisterToPCList()
	{
		if(playerCharacter != null)
		{
			// Each call appends again, so repeated calls add duplicates and pcIndex points at the
			// last copy.
			PlayerData.PCList.Add(this.playerCharacter);
			pcIndex = PlayerData.PCList.Count -1;
		}
		
	}
	
	/// <summary>
	/// Empties the use slots through the setters, which keeps the player IDs and caches in step,
	/// then sets every learned entry to -1. It always returns true.
	/// </summary>
	public bool ClearAllSkill()
	{
		for(int i = 0; i< activeSkillData.Length; i++)
		{
			this.Set_ActiveSkill(i, null);
		}
		for(int i = 0; i< passiveSkillData.Length; i++)
		{
			this.Set_PassiveSkill(i, null);
		}
		for(int i = 0; i< LearnedActiceSkills.Length; i++)
		{
			LearnedActiceSkills[i] = -1;
		}
		for(int i = 0; i< LearnedPassiveSkills.Length; i++)
		{
			LearnedPassiveSkills[i] = -1;
		}
		return true;
	}
	/// <summary>
	/// AddSkillToBag fills this list and SetUsingSkill reads it. Nothing in this class removes
	/// entries, so a skill stays queued for every later SetUsingSkill call.
	/// </summary>
	public List<IItemData> newLearndSkills = new List<IItemData>();
	#endregion
	
}
