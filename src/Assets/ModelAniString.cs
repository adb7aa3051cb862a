/*
 * Holds a model's animation names as public Unity fields, with ani_MAXAtkCount (3) attack slots
 * and an empty skill list by default.
 */
using UnityEngine;

public class ModelAniString : MonoBehaviour {
	
	public const int ani_MAXAtkCount = 3;
	public int ani_AtkCount = 0;

	public string ani_Idle_NoBattle = "";
	public string ani_Idle = "";
	public string ani_Move = "";
	public string ani_Dead = "";
	public string[] ani_Atk = new string[ani_MAXAtkCount];
	public string ani_Push = "";
	public string ani_Win = "";
	public string ani_LVUp = "";
	public string[] ani_Skill = new string[0];
	
	public string ani_God = "m70_1";
}
