/*
 * Win condition met when one chosen character dies while the game is playing. It then stops
 * enemies and player control, shows a slow-motion pause, removes what remains under
 * ChaData.ChaRoot[4] and marks the player ready to go on.
 */
using UnityEngine;
using System.Collections;

public class WinbyDestroyTarget : MonoBehaviour {
	
	public int targetNPCID = -1;

	bool AlreadyClear = false;
	static bool isForTest = true;
	
	public void CharaterisDead(int ID){
		// With no target set, the target becomes the next area's number. For example, AreaNow 2
		// makes the target ID 3.
		if (isForTest && targetNPCID < 0) {
			targetNPCID = StateControl.AreaNow + 1;
		}
		// AlreadyClear stops any later death from starting the sequence a second time.
		if ( !AlreadyClear && targetNPCID == ID && StateControl.isPlaying) {
			AlreadyClear = true;
			if (!StartGame.isTestScene){
				StateControl.CleanEnemysWhenClear(false);
			}
			StateControl.finger.SelectAll(-1);
			StateControl.finger.SetPCsControllable(false);
			StateControl.SetTryPause(true);
			StartCoroutine(ShowDead());
		}
	}
	IEnumerator ShowDead(){
		Time.timeScale = 0.3f;
		yield return new WaitForSeconds(0.8f);
		Time.timeScale = 1;
		yield return new WaitForSeconds(1.5f);
		Transform temp = null;
		if (!StartGame.isTestScene) {
			// Setting parent to null takes each child out of root 4, so childCount falls and the
			// loop ends.
			while (ChaData.ChaRoot[4].childCount >0) {
				temp = ChaData.ChaRoot[4].GetChild(0);
				temp.SendMessage("ActionDead",true,SendMessageOptions.DontRequireReceiver);
				temp.parent = null;
			}
		}
		// Play may have stopped during the wait, and in that case the player is not advanced.
		if (StateControl.isPlaying) {
			StateControl.PlayerisReadyGo(PlayerData.playerID);
		}
		StateControl.SetTryPause(false);
		Destroy(this);
	}
	
	
	public void RemoveWinCondition(){
		Destroy(this);
	}
}
