/*
 * Win condition that fires when a child named "Wave Group" under this object has no children left.
 */
using UnityEngine;
using System.Collections;

public class WinbyDestroyAll : MonoBehaviour {
	
	public IEnumerator ConditionTrigger() {
		yield return new WaitForSeconds(MapData.PCDeadCheckDelay);
		// Only children named exactly "Wave Group" are checked. If none is empty, the coroutine
		// ends and must be started again.
		foreach (Transform child in transform) {
			if (child.name.Equals("Wave Group") && child.childCount == 0){
				StateControl.PlayerisReadyGo(PlayerData.playerID);
				Destroy (this);
			}
		}
	}
	
	public void RemoveWinCondition(){
		Destroy(this);
	}
}
