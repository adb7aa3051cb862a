/*
 * Static combat formulas. Push is the direction scaled by max(pow - wgt, 0)/80, and zero when wgt
 * is negative, so pow 120 and wgt 40 gives angle × 1. Damage is atk - def, and crit damage is that
 * times CritD truncated; both are floored at 1.
 */
using UnityEngine;

public class FuncData : MonoBehaviour {
	public static Vector3 GetPushRange(float pow, float wgt, Vector3 angle){
		if(wgt < 0) return Vector3.zero;
		return angle * Mathf.Max(pow - wgt, 0)/80;
	}
	
	public static int GetDamage(int atk, int def){
		return Mathf.Max((atk - def), 1);
	}
	
	public static int GetCritDamage(int atk, int def, float CritD){
		return Mathf.Max((int)((atk - def) * CritD), 1);
	}
}
