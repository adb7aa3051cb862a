/*
 * Starts, or pre-spawns, the child wave whose name ends in 01; AreaStart also sends Go(true) to
 * every transform under ChaData.ChaRoot[4].
 */
using UnityEngine;

public class WaveManager : MonoBehaviour {
	public void AreaStart(){
		foreach(Transform tar in transform){
			// The last two characters of each child name must parse as an integer or int.Parse
			// throws; for example, Wave01 matches.
			if(int.Parse(tar.name.Substring(tar.name.Length-2))==1){
				tar.gameObject.SendMessage("WaveStart");
				break;
			}
		}
		foreach(Transform tar in ChaData.ChaRoot[4]){
			tar.SendMessage("Go",true,SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	public void PreSpawnEnemy(){
		foreach(Transform tar in transform){
			if(int.Parse(tar.name.Substring(tar.name.Length-2))==1){
				tar.gameObject.SendMessage("PreWaveStart");
				break;
			}
		}
	}
}
