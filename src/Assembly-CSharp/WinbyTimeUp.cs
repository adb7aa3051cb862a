/*
 * Win condition that counts TotalTime down once AreaStart is called. When it reaches zero, it
 * clears or stops the enemies under root 4 and empties the current area's wave group. It then
 * marks the player ready to go on.
 */
using UnityEngine;

public class WinbyTimeUp : MonoBehaviour {

	public float TotalTime = 30;
	public bool NeedCleanAllWhenWin = false;

	bool startCount = false;
	bool AlreadyClear = false;
	
	public void AreaStart () {
		startCount = true;
	}
	
	void Update () {
		if (!startCount){
			return;
		}
		
		// This uses scaled time, so slow motion stretches the countdown. The default 30 ends about
		// 30 game seconds after AreaStart.
		TotalTime -= Time.deltaTime;
		
		if (TotalTime<=0&&!AlreadyClear) {
			AlreadyClear = true;
			if (NeedCleanAllWhenWin) {
				foreach (Transform cha in ChaData.ChaRoot[4]){
					// The damage value is large enough to kill each enemy under root 4.
					cha.SendMessage("Hit",99999f,SendMessageOptions.DontRequireReceiver);
				}
			}else {
				foreach (Transform cha in ChaData.ChaRoot[4]){
					cha.SendMessage("Go",false,SendMessageOptions.DontRequireReceiver);
				}
			}
			// Only the first "Wave Group" under the current area is emptied, because the break
			// stops the search there.
			foreach (Transform child in MapData.Areas[StateControl.AreaNow]) {
				if (child.name.Equals("Wave Group")){
					foreach(Transform gc in child){
						Destroy(gc.gameObject);
					}
					break;
				}
			}
			StateControl.PlayerisReadyGo(PlayerData.playerID);
			Destroy (this);
		}
	}
	
	public void RemoveWinCondition(){
		Destroy(this);
	}
}
