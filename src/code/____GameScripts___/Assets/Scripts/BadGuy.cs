/*
 * Holds one enemy type's settings as public fields: identifiers, body and click-box sizes, combat
 * stats and attack sound. The fields carry their own defaults.
 */
using UnityEngine;

public class BadGuy{
	
	
	public int chaId;
	public int nameID;
	public int typeID; 
	public int AIID;
	
	public int modelID; 
	public int iconID; 
	public int iconArrayID; 
	
	public float reg;
	public int normalAtkEffect;
	public int critAtkEffect;



    public float chaHeight=1;
    public float chaRadius=1.5f;
	public float chaColliderRadius=1.5f;	
	//click WDH chage
    public float chaClickWidth=1.5f;
    public float chaClickDepth=1.5f;
    public float chaClickHeight=1;
    
	public int level=9;
	public int hp=693;
	public int atk=74;
	public int def=19;
	public float aSpd=1.5f;
	public float aRange=0.5f;
	public int move=100;
	public float crit=2;
	public float critD=2;
	public float pow=60;
	public float weight=40;
	public int exp=10;
	public float bigLevel=1;

	public int soundID = -1; // atk
	public float hitSoundPercent = 40f;
	
	/// <summary>
	/// The empty constructor leaves every field at its initializer, so a new BadGuy starts at level
	/// 9 with hp 693 and atk 74.
	/// </summary>
	public BadGuy ()
	{
		
		
	}
	

}
