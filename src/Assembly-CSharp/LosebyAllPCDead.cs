/*
 * Loses the game for the local player when no player characters remain.
 */
using UnityEngine;
using System.Collections;

public class LosebyAllPCDead : MonoBehaviour {
	
	public IEnumerator ConditionTrigger() {
		yield return new WaitForSeconds(MapData.PCDeadCheckDelay);
		// If characters remain, the coroutine just ends, so the caller must start it again to
		// recheck.
		if (ChaData.charaControls.Length<=0){
			StateControl.PlayerisLose(PlayerData.playerID);
			Destroy(this);
		}
	}
}
