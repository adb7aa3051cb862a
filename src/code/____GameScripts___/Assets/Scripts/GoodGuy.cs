/*
 * Holds one hero type's settings as public fields: identifiers, default weapon, armor and glove,
 * and class-change names and models with their levels. It also holds hire data, body and click
 * sizes, base stats and growth, and six active plus six passive skill slots. Unlike Character, atk
 * and def are floats here.
 */
using UnityEngine;

public class GoodGuy{
	public int chaId;
    public int nameID;
    public int typeID;
    public int classID;
    public int modelID; 
    public int iconID; 
    public int iconArrayID; 
    
	public int defaultWeaponID;
    public int defaultArmorID;
    public int defaultGloveID;
    
    public int firstClassNameID;
    public int secondClassNameID;
    public int secondClassModelID;
    public int thirdClassNameID;
    public int thirdClassModelID;
    
	public int hireConditionID;
	public int hireConditionProperty;
    
	public float reg;
    public int normalAtkEffect;
    public int critAtkEffect;
    
    public int soundID;
    public int discripID;
    public float autoAIRadius=.5f;
    
    public float chaHeight=1;
    public float chaRadius=1.5f;
    public float chaColliderRadius=1.5f;
    
    //click WDH chage
    public float chaClickWidth=1.5f;
    public float chaClickDepth=1.5f;
    public float chaClickHeight=1;
    
    public int secondClassLevel=10;
	public int thirdClassLevel=20;
    public int hireCash = 500;
    public int level=9;
    public int hp=693;
    public float atk=74;
    public float def=19;
    public float aSpd=1.5f;
    public float aRange=0.3f;
    public int move=100;
    public float crit=2;
    public float critD=2;
    public float pow=60;
    public float weight=40;

    public float hpUp=10;
	public float atkUp=1;
	public float defUp=1;

	/// <summary>
	/// All twelve skill slot ids start at -1, while the stats start at defaults such as level 9 and
	/// hp 693.
	/// </summary>
	public int activeSkill1ID=-1;
	public int activeSkill2ID=-1;
	public int activeSkill3ID=-1;
	public int activeSkill4ID=-1;
	public int activeSkill5ID=-1;
	public int activeSkill6ID=-1;
	
	public int passiveSkill1ID=-1;
	public int passiveSkill2ID=-1;
	public int passiveSkill3ID=-1;
	public int passiveSkill4ID=-1;
	public int passiveSkill5ID=-1;
	public int passiveSkill6ID=-1;

	public float hitSoundPercent=40; // hit
	/// <summary>
	/// The constructor body is empty, so a new GoodGuy carries only the field initializers.
	/// </summary>
	public GoodGuy ()
	{
		
		
	}
	

}
