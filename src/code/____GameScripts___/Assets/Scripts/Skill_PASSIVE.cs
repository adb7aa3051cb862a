/*
 * Describes one passive skill and exposes it through IItemData so it can be listed, bought and
 * upgraded like an item. Unlike ActiveSkill, its stat properties return the skill's own bonus
 * fields instead of zeros, and the attack and defense bonuses are decrypted on read.
 * GetSelectingInfo gives a single panel with name and description.
 */
using UnityEngine;

public class PassiveSkill : IItemData{
		
	public int skillID;
	public int nameID;
	public int discriptionID;
	public short iconID;
	public short iconArrayID=1;
	
	public int learnType; //0:free 1:need to buy 2. need complete xxxx
	public int learnLevel;
	/// <summary>
	/// As in ActiveSkill, prices are stored encrypted and only the BuyPrice and PlusPrice getters
	/// decrypt them.
	/// </summary>
	public int learnPrice;
	public int upgradePrice;
	//ref to SelectingDataManager
	public int upgradable = 1;//0 or !0
	public int upgradeID = 1;
	public byte iconLevelNum = 1;
	
	//Skill values by percent
	public float HPPercent;
	public float ATKPercent;
	public float DEFPercent;
	
	//Skill values
	public float addMaxHp;
	/// <summary>
	/// addATK and addDEF are stored encrypted; AddAttack and AddProtect decrypt them and truncate
	/// to int, while the other add fields are returned as stored.
	/// </summary>
	public float addATK;
	public float addDEF;
	public float ATKRange;
	public float addAPD;
	public float addMOV;
	public float addCrit;
	public float addCritD;
	
	public float addREG;
	public float addPOW;
	public float addWGT;
	public float addDrainBloodWhenNormalAttack;
	
	public float addSkillReloadTime;
	public int[] plusInfoIDs = new int[4]{24,25,28,29};
	
	//reload all cd
	public int[] skillCoolDownTarget = new int[1] {0};
	
	public ItemTable.ItemType ItemType 
	    { get{ return ItemTable.ItemType.PassiveSkill; } }	
		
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
    /// Uses only the last two digits of the icon id, halved and truncated, so iconID 215 gives 15 *
    /// 0.5 = 7.5, then 7.
    /// </summary>
    public int FrameID
	    { get{ return (int)((iconID % 100) * .5f); } }
    /// <summary>
    /// Fixed at 2 here, where ActiveSkill returns 0.
    /// </summary>
    public int TextureID
	    { get{ return 2; } }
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
	    { get{ return (int)DataLoader.Decrypt(addATK);}}
	public int AddProtect
	    { get{ return (int)DataLoader.Decrypt(addDEF);}}
		
	
	// Shared to other chas
	public float AddAttackSpeed
	    { get{ return addAPD ;}}
	public float AddMoveSpeed
	    { get{ return addMOV ;}}
	public float AddAttackRange
	    { get{ return ATKRange ;}}
	public float AddCrit
	    { get{ return addCrit;}}
	public float AddCritDamage
	    { get{ return addCritD;}}
	public float AddREG
	    { get{ return addREG;}}
	public float AddPOW
	    { get{ return addPOW;}}
	public float AddWGT
	    { get{ return addWGT;}}
	public float AddMaxHp
	    { get{ return addMaxHp;}}
	
	public float PercentHP
	    { get{ return HPPercent ;}}
	public float PercentATK
	    { get{ return ATKPercent;}}
	public float PercentDEF
	    { get{ return DEFPercent;}}
	
	
    public void ChangeIconProperty(IconPropertyManager property)
	{
	    // Level 0 hides the plus badge; otherwise the badge index is level minus one.
	    if(iconLevelNum == 0)
		{
		    property.Hide(PropertySprite.IconProperty.plus,true);
		}
		else
            property.Change(PropertySprite.IconProperty.plus,
		                iconLevelNum-1);
	}
	
    /// <summary>
    /// Always one panel; in GM mode the skill id is appended to the name.
    /// </summary>
    public SelectingInfo[] GetSelectingInfo()
	{
	    SelectingInfo[] infos = new SelectingInfo[1];
		infos[0] = new SelectingInfo();
		infos[0].name = 
		    TextTable.get_SkillTextByID(nameID);
		if(GMCommand.GMCommandEnabled)
		   infos[0].name = infos[0].name + " (" + skillID + ")";
		infos[0].discripText = 
		    TextTable.get_SkillTextByID(discriptionID);

		return infos;
	}
}
