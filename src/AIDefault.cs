/*
 * Abstract base for AI behaviours on a Unity object. It keeps the enemy-type list, the
 * auto-targeting distance and consider timings. Subclasses supply activation, target search and
 * retargeting on hit.
 */
using UnityEngine;

public abstract class AIDefault : MonoBehaviour {
	/// <summary>
	/// Target-mode codes: two negative special modes, then 0 to 4.
	/// </summary>
	public const int AITarget_Heal = -2;
	public const int AITarget_Nearest = -1;
	public const int AITarget_Priest = 0;
	public const int AITarget_Magician = 1;
	public const int AITarget_Archer = 2;
	public const int AITarget_NPC = 3;
	public const int AITarget_Random = 4;
	
	public float autoDistance = 10f;
	public int[] enemyType = new int[1];
	[HideInInspector]
	public float ConsiderTime;
	public float AIConsiderTime = 1.5f;
	[HideInInspector]
	public bool isActive;
	
	/// <summary>
	/// Linear scan; an empty enemyType array matches nothing.
	/// </summary>
	public bool IsEnemy(int type) {
		for (int i = 0; i < enemyType.Length; i++) {
			if (enemyType[i]==type) return true;
		}
		return false;
	}
	
	public CharaControl GetTarget() {
		return GetTarget(autoDistance);
	}
	
	public abstract void Go(bool act);
	public abstract void ChangeTargetByHit(CharaControl cha);
	
	public abstract void SetAI(float dis, int AITar);
	
	public abstract CharaControl GetTarget(float dis);
	
	/// <summary>
	/// Float Random.Range includes 0.99, so tar above 0.99 is always true and tar 0 is always
	/// false; tar 0.5 gives about half.
	/// </summary>
	public bool GetRandom(float tar) {
		return (Random.Range(0f, 0.99f) < tar)? true: false;
	}
}
