/*
 * Two static battle helpers that take a dealer, a target and a float modifier, and both return 0
 * whatever the arguments.
 */
using UnityEngine;

public static class BattleFunctions
{
	public static int CountDamage(Transform dealer, Transform target, float damageedit)
	{ 
		return 0;
	}
	
	public static int CountPush(Transform dealer, Transform target, float poweredit)
	{
		return 0;
	}
}
