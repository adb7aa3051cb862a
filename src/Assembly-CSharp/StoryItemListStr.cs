/*
 * Singleton registry of Resources paths for story item models and effects, indexed by item ID.
 * Awake registers the instance in control. Each getter returns null when there is no instance, the
 * ID is out of range or the entry is empty. Otherwise it loads the asset from that path. The
 * loaded prefab asset itself is returned, and nothing is instantiated here. The static Destroy
 * removes the registry object and clears control, so every getter returns null afterwards.
 */
using UnityEngine;

public class StoryItemListStr : MonoBehaviour {

	public static StoryItemListStr control;
	/// <summary>
	/// The inspector's serialized arrays replace these default 33-entry arrays.
	/// </summary>
	public string [] ModelList = new string[33];
	public string [] EffectList = new string[33];
	
	void Awake(){
		control = this;
	}
	
	public static GameObject GetModel(int ID){
		if (control == null || ID < 0 || ID >= control.ModelList.Length || control.ModelList[ID].Length <= 0) {
			return null;
		} else {
			return Resources.Load(control.ModelList[ID], typeof(GameObject)) as GameObject;
		}
	}
	
	public static Transform GetModelTransform(int ID){
		if (control == null || ID < 0 || ID >= control.ModelList.Length || control.ModelList[ID].Length <= 0) {
			return null;
		} else {
			// Unlike GetModel, this and the Animation and effect Transform getters dereference the
			// loaded object, so the path has to exist.
			return (Resources.Load(control.ModelList[ID], typeof(GameObject)) as GameObject).transform;
		}
	}
	
	public static Animation GetModelAnimation(int ID){
		if (control == null || ID < 0 || ID >= control.ModelList.Length || control.ModelList[ID].Length <= 0) {
			return null;
		} else {
			return (Resources.Load(control.ModelList[ID], typeof(GameObject)) as GameObject).animation;
		}
	}

	public static GameObject GetEffect(int ID){
		if (control == null || ID < 0 || ID >= control.EffectList.Length || control.EffectList[ID].Length <= 0) {
			return null;
		} else {
			return Resources.Load(control.EffectList[ID], typeof(GameObject)) as GameObject;
		}
	}
	
	public static Transform GetEffectTransform(int ID){
		if (control == null || ID < 0 || ID >= control.EffectList.Length || control.EffectList[ID].Length <= 0) {
			return null;
		} else {
			return (Resources.Load(control.EffectList[ID], typeof(GameObject)) as GameObject).transform;
		}
	}
	
	public static void Destroy(){
		// Clearing control here makes the getters return null at once, even before Unity finishes
		// destroying the object.
		if (control != null) {
			Destroy(control.gameObject);
			control = null;
		}
	}
	
	
}
