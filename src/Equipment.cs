/// <summary>
/// Holds one equipment row as filled by EquipmentTable.ProcessData and exposes it through the
/// IItemData properties. Price, attack, protect and level fields hold DataLoader.Encrypt output,
/// and their getters return DataLoader.Decrypt of the stored value. Float bonuses sit in the
/// nine-slot addProperties array, whose indices match the order ProcessData fills. KindID, FrameID
/// and TextureID come from integer division of typeID and iconID. A KindID of 9 makes the item a
/// Props type, which also decides whether GetSelectingInfo fills in combat numbers.
/// </summary>
public class Equipment : IItemData

{
	public int keyID;
    public int nameID;
    public int depictionID;
    public short iconID;
    public int modelID;
    public int objectWorth;
    public int objectLevel;
    public bool enablePlus; //是否可强化
    public byte plusNum;    //强化选项个数
    public int plusOKID;    //强化配置ID
    /// <summary>
    /// PlusPrice always decrypts what is stored here. ProcessData replaces this default with an
    /// encrypted value.
    /// </summary>
    public int plusPrice = 5000;   //强化价格
    public int teamLimit;   //穿戴人数限制
    public int[] chapterLimitID;    //地下城ID限制(数组)
    public int[] achieveCollectID;
    public int buyPrice;
    public int sellPrice;
    public int typeID;
    public int[] careerLimit;
    public int addAttack;
    public int addProtect;
    public float[] addProperties;
	
	//今后所加属性装备特效ID效果映射  英雄可以根据种类得出属性，

	//为了原来的数据兼容，特效ID给-1  
    public int effectID=-1;
    /// <summary>
    /// ProcessData replaces this default array with the parsed plusInfoIDs column.
    /// </summary>
    public int[] plusInfoIDs = new int[4] { 24, 25, 28, 29 };
    public int equipLevel;  // 装备强化等级

    /// <summary>
    /// Always returns 0 and does not read achieveCollectID; the parsed array is exposed through
    /// AchieveLimitID instead.
    /// </summary>
    public int AchieveCollectID
    {
        get
        {

            return 0;
        }
    }
	
    public int DepictionID
    {
        get
        {

            return depictionID;
        }
    }

    public int TypeID
    {
        get
        {

            return typeID;
        }
    }

    public float AddMoney
    {
        get
        {
            // The null check returns 0 for an Equipment whose addProperties was never filled. Once
            // the array is set, the getter reads index 3.
            if (addProperties == null)
                return 0;
            return addProperties[3];
        }
    }

    public float AddEXP
    {
        get
        {
            if (addProperties == null)
                return 0;
            return addProperties[4];
        }
    }

    /// <summary>
    /// 道具HP
    /// </summary>
    public float AddPCsHp
    {
        get
        {
            if (addProperties == null)
                return 0;
            return addProperties[5];
        }
    }

    /// <summary>
    /// 道具ATK
    /// </summary>
    public float AddPCsAtk
    {
        get
        {
            if (addProperties == null)
                return 0;
            return addProperties[6];
        }
    }

    /// <summary>
    /// 道具DEF
    /// </summary>
    public float AddPCsDef
    {
        get
        {
            if (addProperties == null)
                return 0;
            return addProperties[7];
        }
    }

    /// <summary>
    /// 道具持续时间
    /// </summary>
    public float TimeSpan
    {
        get
        {
            if (addProperties == null)
                return 0;
            return addProperties[8];
        }
    }

    #region implement IItemData

    public ItemTable.ItemType ItemType
    {
		get {
			// KindID is typeID / 10, so a typeID of 93 gives 9 and the item counts as Props. A
			// typeID of 12 gives 1 and counts as Equip.
			if(KindID == 9)  return ItemTable.ItemType.Props;
			return ItemTable.ItemType.Equip; 
		}
    }
	
    public int PlusPrice
    {
       get { return DataLoader.Decrypt(plusPrice); }
    }
	
    public bool EnablePlus
    {
        get{ return enablePlus; }
    }

    public byte PlusNum
    {
        get{ return plusNum; }
    }

    public int ObjectWorth
    {
        get{ return objectWorth; }
    }

    public int ObjectLevel
    {
        get{ return objectLevel; }
    }

    public int[] CareerLimit
    {
        get{ return careerLimit; }
    }

    public int TeamLimit
    {
        get{ return teamLimit; }
    }

    public bool EnableBuy
    {
        get{ return true; }
    }

    public int BuyPrice
    {
        get{ return DataLoader.Decrypt(buyPrice); }
    }

    public int SellPrice
    {
        get{ return DataLoader.Decrypt(sellPrice); }
    }
	
	public int ItemID
	{
		get{ return keyID; }
	}

    public int NameID
    {
        get{ return nameID; }
    }

    public int IconID
    {
        get{ return iconID; }
    }

    /// <summary>
    /// Uses the last two digits of the four-digit iconID, so 1234 gives a frame of 34.
    /// </summary>
    public int FrameID
    {
        get { return iconID % 100; }
    }

    /// <summary>
    /// Drops the last two digits, so 1234 gives texture 12.
    /// </summary>
    public int TextureID
    {
        get { return iconID / 100; }
    }

    public int AniID 
    {
        get {return 0;  }
    }

    public int KindID
    {
        get{ return typeID/10; }
    }

    public int PlusOKID
    {
        get{ return plusOKID; }
    }

    public int[] ChapterLimitID
    {
        get{ return chapterLimitID; }
    }

    public int[] AchieveLimitID
    {
        get{ return achieveCollectID; }
    }

    public int ModelID
    {
        get { return modelID; }
    }

    public int EffectID
    {
        get { return effectID; }
    }

    public int[] PlusInfoIDs
    { 
        get{ return plusInfoIDs; }
    }

    public int EquipLevel
    {
        get { return DataLoader.Decrypt(equipLevel); }
    }

    #endregion

	
	public int AddAttack
	{
		get{ return DataLoader.Decrypt(addAttack); }
	}
	
	public int AddProtect
	{
		get{ return DataLoader.Decrypt(addProtect); }
	}
	
	public float AddAttackSpeed
	{
		get{	if(addProperties == null)  return 0;
				return addProperties[0];}
	}
	
	public float AddMoveSpeed
	{
		get{	if(addProperties == null)  return 0;
				return addProperties[1];}
	}
	
	public float AddCrit
	{
		get{	if(addProperties == null)  return 0;
				return addProperties[2];}
	}
	
	/// <summary>
	/// This getter and the bonus getters below it always return 0 and read no field.
	/// </summary>
	public float AddAttackRange
	{
		get{	
				return 0;}
	}
	
	public float AddCritDamage
	{
		get{	
				return 0;}
	}
	
	public float AddREG
	{
		get{	
				return 0;}
	}
	
	public float AddPOW
	{
		get{	
				return 0;}
	}
	
	public float AddWGT
	{
		get{	
				return 0;}
	}
	
	public float AddMaxHp
	{
		get{	
				return 0;}
	}
	
	public float PercentHP
	{
		get{	
				return 0;}
	}
	
	public float PercentATK
	{
		get{	
				return 0;}
	}
	
	public float PercentDEF
	{
		get{	
				return 0;}
	}
	
	public void ChangeIconProperty(IconPropertyManager property)
	{
		// A plusNum of 0 hides the plus mark. Otherwise the mark is set to plusNum - 1, so 3
		// enhancement options selects index 2.
		if(plusNum == 0)
		{
			property.Hide(PropertySprite.IconProperty.plus, true);
		}
		else
		{
			property.Change(PropertySprite.IconProperty.plus, (plusNum-1));
		}
	}
	
	public SelectingInfo[] GetSelectingInfo()
	{
		// Always one entry. Only the equipment branch below fills its numeric fields.
		SelectingInfo[] selectInfo = new SelectingInfo[1];
		selectInfo[0] = new SelectingInfo();
		
		selectInfo[0].name = TextTable.get_EquipTextByID(nameID);

		if(GMCommand.debugFunctionEnabled)
		{
			// With debug functions on, the keyID is appended to the name, for example "Sword
			// (100023)".
			selectInfo[0].name += " (" + this.keyID + ")";
		}
		
		selectInfo[0].discripText = TextTable.get_EquipTextByID(depictionID);

		// Props items, whose KindID is 9, return only name and description text.
		if(ItemType == ItemTable.ItemType.Equip)
		{
			int tmpValue = DataLoader.Decrypt(addAttack);
			// Zero attack or defense leaves the field at its default, so only non-zero bonuses are
			// set.
			if(tmpValue != 0)
			{
				selectInfo[0].atkValue = tmpValue;
			}
			
			tmpValue = DataLoader.Decrypt(addProtect);
			if(tmpValue != 0)
			{
				selectInfo[0].defValue = tmpValue;
			}
			
			// The plus count is reported only for items that can be enhanced.
			if(enablePlus)
			{
				selectInfo[0].plusValue = this.plusNum;
			}
			
			selectInfo[0].equipLevel = DataLoader.Decrypt(equipLevel);
		}

		return selectInfo;
	}
}
