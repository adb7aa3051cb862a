/*
 * Lose condition triggered by deaths. When ChaData.ChaRoot[5] has no children left, it stops the
 * player's characters and those under root 4. It then shows a slow-motion pause and declares the
 * player lost.
 */
using UnityEngine;
using System.Collections;

public class LosebyNPCDead : MonoBehaviour {
	
	bool AlreadyDead = false;
	
	public void CharaterisDead(int ID){
		// AlreadyDead makes later deaths after the first trigger do nothing.
		if (ChaData.ChaRoot [5].childCount <= 0 && !AlreadyDead) {
			AlreadyDead = true;
			foreach (Transform cha in ChaData.ChaRoot[PlayerData.playerID]){
				cha.SendMessage("Go",false);
			}
			foreach (Transform cha in ChaData.ChaRoot[4]){
				cha.SendMessage("Go",false);
			}
			StartCoroutine(ShowDead());
		}
	}
	IEnumerator ShowDead(){
		Time.timeScale = 0.3f;
		// WaitForSeconds uses scaled time, so at 0.3 this lasts about 2.7 real seconds.
		yield return new WaitForSeconds(0.8f);
		Time.timeScale = 1;
		yield return new WaitForSeconds(1.5f);
		StateControl.PlayerisLose(PlayerData.playerID);
		Destroy(this);

	}
}
