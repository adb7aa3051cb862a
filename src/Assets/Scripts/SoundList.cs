/*
 * Static tables of sound codes, one Sounds row per character kind, split into a good list and a
 * bad list. A row is reached only by its array position. Inserting, removing or reordering rows
 * therefore shifts every later row onto other characters.
 */
using UnityEngine;

public class SoundList {
	/// <summary>
	/// Fifteen rows. Every row passes -1 for move and change sounds, so only hit, dead, attack and
	/// crit carry codes, and several rows share the same codes.
	/// </summary>
	public static Sounds[] GoodList = {new Sounds(-1,200,400,600,800,-1),
									new Sounds(-1,201,401,600,800,-1),
									new Sounds(-1,202,402,601,801,-1),
									new Sounds(-1,203,403,601,801,-1),
									new Sounds(-1,204,404,602,802,-1),
									new Sounds(-1,205,405,602,802,-1),
									new Sounds(-1,206,406,603,803,-1),
									new Sounds(-1,207,407,603,803,-1),
									new Sounds(-1,208,408,604,804,-1),
									new Sounds(-1,209,409,604,804,-1),
									new Sounds(-1,210,410,600,800,-1),
									new Sounds(-1,211,411,606,808,-1),
									new Sounds(-1,205,412,607,807,-1),
									new Sounds(-1,206,406,601,801,-1),
									new Sounds(-1,209,409,608,808,-1)
									};
	/// <summary>
	/// Forty-nine rows in the same layout as GoodList, also with -1 for move and change. Duplicate
	/// rows occur, for example the 21st and 23rd are identical. These arrays are public, static and
	/// not readonly, so any code can replace them or edit the shared Sounds objects in place.
	/// </summary>
	public static Sounds[] BadList = {new Sounds(-1,200,400,600,800,-1),
									new Sounds(-1,201,401,600,800,-1),
									new Sounds(-1,202,401,608,808,-1),
									new Sounds(-1,202,403,600,800,-1),
									new Sounds(-1,204,404,603,803,-1),
									new Sounds(-1,205,405,601,801,-1),
									new Sounds(-1,205,406,601,801,-1),
									new Sounds(-1,205,406,601,801,-1),
									new Sounds(-1,208,408,602,802,-1),
									new Sounds(-1,209,409,602,802,-1),
									new Sounds(-1,210,410,600,800,-1),
									new Sounds(-1,211,411,602,802,-1),
									new Sounds(-1,212,412,600,800,-1),
									new Sounds(-1,213,413,602,802,-1),
									new Sounds(-1,214,414,602,802,-1),
									new Sounds(-1,215,415,603,804,-1),
									new Sounds(-1,216,416,603,804,-1),
									new Sounds(-1,217,417,600,800,-1),
									new Sounds(-1,218,418,600,800,-1),
									new Sounds(-1,219,419,600,800,-1),
									new Sounds(-1,220,420,605,805,-1),
									new Sounds(-1,221,421,606,806,-1),
									new Sounds(-1,220,420,605,805,-1),
									new Sounds(-1,223,423,605,805,-1),
									new Sounds(-1,223,423,607,807,-1),
									new Sounds(-1,216,416,609,809,-1),
									new Sounds(-1,205,405,600,800,-1),
									new Sounds(-1,227,427,600,800,-1),
									new Sounds(-1,228,428,602,802,-1),
									new Sounds(-1,205,405,600,800,-1),
									new Sounds(-1,205,405,603,803,-1),
									new Sounds(-1,212,412,600,800,-1),
									new Sounds(-1,200,400,600,800,-1),
									new Sounds(-1,210,410,600,800,-1),
									new Sounds(-1,234,434,600,800,-1),
									new Sounds(-1,234,434,610,806,-1),
									new Sounds(-1,215,415,610,806,-1),
									new Sounds(-1,237,437,611,811,-1),
									new Sounds(-1,238,438,611,811,-1),
									new Sounds(-1,239,439,608,808,-1),
									new Sounds(-1,240,440,612,812,-1),
									new Sounds(-1,241,441,611,811,-1),
									new Sounds(-1,242,442,613,813,-1),
									new Sounds(-1,243,443,602,802,-1),
									new Sounds(-1,201,401,614,814,-1),
									new Sounds(-1,245,445,605,805,-1),
									new Sounds(-1,246,446,612,812,-1),
									new Sounds(-1,247,447,615,815,-1),
									new Sounds(-1,248,448,615,815,-1)
									};
	
}

/// <summary>
/// Plain record of six sound codes. The field defaults of -1 are always overwritten, because the
/// only constructor sets all six.
/// </summary>
public class Sounds{
	public int MoveSound = -1;
	public int HitSound = -1;
	public int DeadSound = -1;
	public int AtkSound = -1;
	public int CritSound = -1;
	public int ChangeSound = -1;
	/// <summary>
	/// Argument order is move, hit, dead, atk, crit, change, and every table row must follow this
	/// order.
	/// </summary>
	public Sounds(int move, int hit, int dead, int atk, int crit, int change){
		MoveSound = move;
		HitSound = hit;
		DeadSound = dead;
		AtkSound = atk;
		CritSound = crit;
		ChangeSound = change;
	}
}
