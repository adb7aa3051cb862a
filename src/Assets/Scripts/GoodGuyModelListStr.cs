/*
 * Singleton that maps good-guy IDs to prefabs under the folder prefix GoodGuyPath. Each accessor
 * loads GoodGuyPath + ModelList[ID] and returns the GameObject, its Transform or its legacy
 * Animation component. It returns null with no instance, an ID past the end or an empty name.
 * Destroy removes the holder and clears it.
 */
using UnityEngine;

public class GoodGuyModelListStr : MonoBehaviour {
	public string GoodGuyPath;
	/// <summary>
	/// Thirty-three slots by default; the inspector may change the length.
	/// </summary>
	public string[] ModelList = new string[33];
	public static GoodGuyModelListStr control;
	
	void Awake(){
		control = this;
	}
	
	public static GameObject GetModel(int ID){
		if(control == null || ID >= control.ModelList.Length ||control.ModelList[ID].Length <= 0){
			return null;
		}else{
			return Resources.Load(control.GoodGuyPath + control.ModelList[ID], typeof(GameObject)) as GameObject;
		}
	}
	
	public static Transform GetTransform(int ID){
		if(control == null || ID >= control.ModelList.Length ||control.ModelList[ID].Length <= 0){
			return null;
		}else{
			return (Resources.Load(control.GoodGuyPath + control.ModelList[ID], typeof(GameObject)) as GameObject).transform;
		}
	}
	
	public static Animation GetAnimation(int ID){
		if(control == null || ID >= control.ModelList.Length ||control.ModelList[ID].Length <= 0){
			return null;
		}else{
			// .animation is the legacy shortcut to the prefab's Animation component, null if it
			// has none.
			return (Resources.Load(control.GoodGuyPath + control.ModelList[ID], typeof(GameObject)) as GameObject).animation;
		}
	}
	
	public static void Destroy(){
		if(control != null){
			GameObject.Destroy(control.gameObject);
			control = null;
		}
	}
}
