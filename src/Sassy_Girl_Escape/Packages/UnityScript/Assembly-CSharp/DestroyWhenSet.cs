/*
 * Schedules the destruction or deactivation of its GameObject.
 */
using UnityEngine;
using System.Collections;

public class DestroyWhenSet : MonoBehaviour
{
    
	public void SetTimer(float time)
	{
		Destroy(gameObject, time);
	}

	private int disableCount = 0;
	public IEnumerator SetDisableTimer(float time)
	{
		disableCount++;
		// Only the latest call deactivates; older timers see a newer count and skip.
		int Count = disableCount;
		yield return new WaitForSeconds(time);
		if (Count == disableCount)
			gameObject.SetActive(false);
	}
}
