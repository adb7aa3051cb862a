/*
 * Holds one playable character's setup as public fields: model and icon ids, starting gear,
 * class-change names, models and levels, and hire cost and condition. It also holds base stats
 * with per-level growth, skill slots and sound ids. No method is declared; the type only carries
 * values.
 */
using UnityEngine;
	
	public class Character{
	    public int nameID;
	    public int typeID;
	    public int modelID;
	    public int iconID;
	    public int defaultWeaponID;
	    public int defaultArmorID;
	    
	    public int firstClassNameID;    
	    public int secondClassNameID;
	    public int secondClassModelID;
	    public int thirdClassNameID;
	    public int thirdClassModelID;
	    
	    public int hireConditionID;
		public int hireConditionProperty;
	    public float reg;
	    public float colliderRedius=1.5f;
	    public int secondClassLevel=10;
		public int thirdClassLevel=20;
	    public int hireCash = 500;
	    public int level=9;
	    public int hp=693;
	    public int atk=74;
	    public int def=19;
	    public float aSpd=1.5f;
	    public float aRange=0.3f;
	    public int move=100;
	    public float crit=20;
	    public float critD=2;
	    public float pow=100;
	    public float weight=40;
		public int exp=400;
		/// <summary>
		/// Every skill ID and sound ID starts at -1, while the numeric stats start at the non-zero
		/// defaults shown.
		/// </summary>
		public int skill1ID=-1;
		public int skill2ID=-1;
		public int skill3ID=-1;
		public int skill4ID=-1;
		public int skill5ID=-1;
		/// <summary>
		/// The levels 10, 20, 30 and 40 line up by name with skills two to five; skill1ID has no
		/// level field beside it.
		/// </summary>
		public int skill2Level=10;	    
	    public int skill3Level=20;	
	    public int skill4Level=30;
	    public int skill5Level=40;
	    public float hpUp=10;
		public float atkUp=1;
		public float defUp=1;
	    public int moveSoundID=-1; // move
	    public int atkSoundID=-1; // atk
	    public int critSoundID=-1; // crit
	    public int hitSoundID=-1; // hit
	    public float hitSoundPercent=40; // hit
	    public int deadSoundID=-1; // dead
	    public int changeSoundID=-1; // change
	
	}
