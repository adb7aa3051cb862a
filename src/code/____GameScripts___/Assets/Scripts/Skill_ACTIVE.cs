/*
 * Describes one active skill and exposes it through IItemData so it can be shown and bought like
 * an item. Prices are kept encrypted and decrypted on read, and most item-only properties return
 * fixed zeros or null. GetSelectingInfo builds info panels: a description, a list of up to four
 * numeric properties and, for skills in certain ID ranges, a third panel taken from a linked skill
 * found by GetGodSkillID.
 */
using UnityEngine;

public class ActiveSkill : IItemData{
	
	public int skillID;
	public int nameID;
	public int discriptionID;
	public short iconID;
	public short iconArrayID;
	
	public int learnType; //0:free 1:need to buy 2. need complete xxxx
	public int learnLevel;
	/// <summary>
	/// learnPrice and upgradePrice are held encrypted; BuyPrice and PlusPrice read them through
	/// DataLoader.Decrypt.
	/// </summary>
	public int learnPrice;
	public int upgradePrice;
	
	//ref to SelectingDataManager
	public string effectID = "Skill01Shield";
	public int upgradable = 1;//0 or !0
	public int upgradeID = 1;
	public byte iconLevelNum = 1;
	
	public int needTarget;
	public float reloadTime=30f;
	public float duringTime;
	
	
	public float ourDRPercent;
	public float ourATKPercent;
	public float ourDEFPercent;
	public float ourMOVPercent;
	public float ourCritPercent;
	public float ourCritDPercent;
	public float ourAPDPercent;
	public float ourDISPercent;
	
	public float atkPercent=1.2f;
	public float powPercent=1.2f;
	public float moveSpeed=250;
	public float tarDRPercent; 
	public float tarATKPercent; 
	public float tarDEFPercent;
	public float tarMOVPercent;
	
	public int[] plusInfoIDs = new int[4]{24,25,28,29};
	
	
	public ItemTable.ItemType ItemType 
	    { get{ return ItemTable.ItemType.ActiveSkill; } }
		
	//Plus
	public int PlusPrice 
	    { get{ return DataLoader.Decrypt(upgradePrice);} }
	public byte PlusNum 
	    { get{ return iconLevelNum;} }
	public bool EnablePlus
	    { get{ return upgradable == 1;} }
	
	//Limit
	public int ObjectWorth
	    { get{ return 0;} }
	public int ObjectLevel
	    { get{ return learnLevel;} }
	public int[] CareerLimit
	    { get{ return null;} }
	public int TeamLimit
	    { get{ return 0;} }
	
	//Buy
	public bool EnableBuy
	    { get{ return learnType == 1;} }
	public int BuyPrice 
        { get{ return DataLoader.Decrypt(learnPrice);} }
	public int SellPrice
	    { get{ return 0;} }
	
	//GetSprite
	public int ItemID { get{ return skillID; } }
    public int NameID { get{ return nameID; } }
    public int IconID { get{ return iconID; } } 
    /// <summary>
    /// Halves through a float and truncates, so iconID 7 gives 3.
    /// </summary>
    public int FrameID
	    { get{ return (int)(iconID * .5f); } }
    public int TextureID
	    { get{ return 0; } }
    public int AniID
	    { get{ return 0; } }
	public int KindID
	    { get{ return 0; } }
	public int PlusOKID
	    { get{ return upgradeID; } }
	public int[] ChapterLimitID
	    { get{ return null; } }
    public int[] AchieveLimitID
	    { get{ return null; } }
	public int ModelID
	    { get{ return 0; } }  
	public int EffectID
	    { get{ return 0; } }
    public int[] PlusInfoIDs
	    { get{ return plusInfoIDs;}}
	
	public int AddAttack
	    { get{ return 0;}}
	public int AddProtect
	    { get{ return 0;}}

	public float AddAttackSpeed
	    { get{ return 0;}}
	public float AddMoveSpeed
	    { get{ return 0;}}
	public float AddAttackRange
	    { get{ return 0;}}
	public float AddCrit
	    { get{ return 0;}}
	public float AddCritDamage
	    { get{ return 0;}}
	public float AddREG
	    { get{ return 0;}}
	public float AddPOW
	    { get{ return 0;}}
	public float AddWGT
	    { get{ return 0;}}
	public float AddMaxHp
	    { get{ return 0;}}
	
	public float PercentHP
	    { get{ return 0;}}
	public float PercentATK
	    { get{ return 0;}}
	public float PercentDEF
	    { get{ return 0;}}

	
	public void ChangeIconProperty(IconPropertyManager property)
	{
	    // Level 0 hides the plus badge; otherwise the badge shows level minus one, so iconLevelNum
	    // 3 selects 2.
	    if(iconLevelNum == 0)
		{
		    property.Hide(PropertySprite.IconProperty.plus,true);
		}
		else
            property.Change(PropertySprite.IconProperty.plus,
		                iconLevelNum-1);
	}
	
	/// <summary>
	/// Returns two panels, or three when GetGodSkillID finds a linked skill. The third panel is
	/// left blank when that skill is not in ActiveSkillTable.
	/// </summary>
	public SelectingInfo[] GetSelectingInfo()
	{
	    int godSkillID = GetGodSkillID();
	    SelectingInfo[] infos = null;
        if(godSkillID == -1)
		    infos = new SelectingInfo[2];
		else
		    infos = new SelectingInfo[3];
			
		infos[0] = new SelectingInfo();
		SetDiscriptionInfo(infos[0],this);
		infos[1] = new SelectingInfo();
		SetSkillPropertyInfo(infos[1]);
		if(godSkillID != -1)
		{
		    infos[2] = new SelectingInfo();
		    SetGodSkillInfo(infos[2],godSkillID);
		}
		return infos;
	}
	
	void SetDiscriptionInfo(SelectingInfo info,ActiveSkill skillData)
	{
	    info.name = TextTable.get_SkillTextByID(skillData.nameID);
		// In GM mode the skill id is appended to the name in parentheses.
		if(GMCommand.GMCommandEnabled)
		   info.name = info.name + " (" + skillID + ")";
		if(skillData.AddAttack != 0)
		    info.atkValue = 
			    Mathf.Abs(skillData.AddAttack);
		else if(AddProtect != 0)
		    info.defValue = 
			    skillData.AddProtect;
		
		info.discripText = 
		    TextTable.get_SkillTextByID(skillData.discriptionID);
	}
	
	void SetSkillPropertyInfo(SelectingInfo info)
	{
	    info.name = TextTable.get_SkillTextByID(nameID);
		// Four slots are filled in fixed priority: cooldown, duration, strength, own attack
		// percent, own defense percent. Unused slots keep textID -1.
		info.properties = new SubPropertyInfo[4];
		for(int i = 0;i < info.properties.Length;i++)
		    info.properties[i].textID = -1;
		
		int index = 0;
		// Zero hides the first three values and one hides the two percent values. For example,
		// reloadTime 30, duringTime 5, atkPercent 1.2 and ourATKPercent 1.5 fill all four slots,
		// so ourDEFPercent is dropped. ourATKPercent and ourDEFPercent start at 0, not 1, so they
		// show unless data sets them to 1.
		if(index < info.properties.Length && reloadTime != 0)
		{
		    info.properties[index].textID = 60;//cooldown time
		    info.properties[index].num = reloadTime;
		    index++;
		}
		if(index < info.properties.Length && duringTime != 0)
		{
		    info.properties[index].textID = 61;//during time
		    info.properties[index].num = duringTime;
		    index++;
		}
		if(index < info.properties.Length && atkPercent != 0)
		{
		    info.properties[index].textID = 59;//strength
		    info.properties[index].num = Mathf.Abs(atkPercent);
		    index++;
		}
		if(index < info.properties.Length && ourATKPercent != 1)
		{
		    info.properties[index].textID = 64;
		    info.properties[index].num = Mathf.Abs(ourATKPercent);
		    index++;
		}
		if(index < info.properties.Length && ourDEFPercent != 1)
		{
		    info.properties[index].textID = 65;
		    info.properties[index].num = Mathf.Abs(ourDEFPercent);
		    index++;
		}
	}
	
	void SetGodSkillInfo(SelectingInfo info,int godSkillID)
	{
	    ActiveSkill godSkill = ActiveSkillTable.get_ActiveSkill(godSkillID);
		if(godSkill == null)
		{
		    Debug.LogWarning("godSkill == null in ActiveSkill.cs");
		    return;
		}
	    // Name and description come from the linked skill, but the GM suffix uses this skill's own
	    // skillID.
	    info.name = TextTable.get_SkillTextByID(godSkill.nameID);
		if(GMCommand.GMCommandEnabled)
		   info.name = info.name + " (" + skillID + ")";
		if(godSkill.AddAttack != 0)
		    info.atkValue = 
			    Mathf.Abs(godSkill.AddAttack);
		else if(AddProtect != 0)
		    info.defValue = 
			    godSkill.AddProtect;
		
		info.discripText = 
		    TextTable.get_SkillTextByID(godSkill.discriptionID);
	}
	
	/// <summary>
	/// Ranges are tested in ascending order, so each branch runs from the previous bound plus one:
	/// 5400–5406 gives 5500, 5407–6305 gives 5600, 6306–6405 gives 5700, and so on up to 6806–6905
	/// giving 6200. For example, 6350 returns 5700. Above 6905 only 8600–8605 and 8700–8705 map to
	/// a linked skill; everything else, and anything below 5400, returns -1.
	/// </summary>
	int GetGodSkillID()
	{
	    
		if(skillID < 5400)
		    return -1;
		else if(skillID <= 5406) //CA物理連鎖 //CT物理連鎖 //CS物理連鎖 //WA物理連鎖 //WT物理連鎖 //WS物理連鎖
		    return 5500;
		else if(skillID <= 6305) //CA魔法連鎖 //CT魔法連鎖 //CS魔法連鎖 //WA魔法連鎖 //WT魔法連鎖 //WS魔法連鎖
		    return 5600;
		else if(skillID <= 6405) //CA物理處罰 //CT物理處罰 //CS物理處罰 //WA物理處罰 //WT物理處罰 //WS物理處罰
		    return 5700;
		else if(skillID <= 6505) //CA魔法處罰 //CT魔法處罰 //CS魔法處罰 //WA魔法處罰 //WT魔法處罰 //WS魔法處罰
		    return 5800;
		else if(skillID <= 6605) //CA物理共鳴 //CT物理共鳴 //CS物理共鳴 //WA物理共鳴 //WT物理共鳴 //WS物理共鳴
		    return 5900;
		else if(skillID <= 6705) //CA魔法共鳴 //CT魔法共鳴 //CS魔法共鳴 //WA魔法共鳴 //WT魔法共鳴 //WS魔法共鳴
		    return 6000;
		else if(skillID <= 6805) //CA魔法強化物理傷害 //CT魔法強化物理傷害 //CS魔法強化物理傷害 //WA魔法強化物理傷害 //WT魔法強化物理傷害 //WS魔法強化物理傷害
		    return 6100;
		else if(skillID <= 6905) //CA物理強化魔法傷害 //CT物理強化魔法傷害 //CS物理強化魔法傷害 //WA物理強化魔法傷害 //WT物理強化魔法傷害 //WS物理強化魔法傷害
		    return 6200;
		else if(skillID >= 8600 && skillID <= 8605) //CA神之牆壁 //CT神之牆壁 //CS神之牆壁 //WA神之牆壁 //WT神之牆壁 //WS神之牆壁
		    return 9200;
		else if(skillID >= 8700 && skillID <= 8705) //CA神化破壞 //CT神化破壞 //CS神化破壞 //WA神化破壞 //WT神化破壞 //WS神化破壞
		    return 9800;
		else
		    return -1;
	}
	

}
