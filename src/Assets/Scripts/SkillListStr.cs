/*
 * Singleton that maps skill IDs to Resources paths and loads the prefab or its Transform. Unlike
 * the good-guy list, the stored strings are used as full paths with no prefix. It returns null for
 * no instance, an ID past the end or an empty entry. Destroy removes the holder.
 */
using UnityEngine;

public class SkillListStr : MonoBehaviour {
	public string[] ModelList = new string[33];
	public static SkillListStr control;
	
	void Awake(){
		control = this;
	}
	
	public static GameObject GetModel(int ID){
		if(control == null || ID >= control.ModelList.Length ||control.ModelList[ID].Length <= 0){
			return null;
		}else{
			return Resources.Load(control.ModelList[ID], typeof(GameObject)) as GameObject;
		}
	}
	
	public static Transform GetTransform(int ID){
		if(control == null || ID >= control.ModelList.Length ||control.ModelList[ID].Length <= 0){
			return null;
		}else{
			return (Resources.Load(control.ModelList[ID], typeof(GameObject)) as GameObject).transform;
		}
	}
	
	public static void Destroy(){
		if(control != null){
			GameObject.Destroy(control.gameObject);
			control = null;
		}
	}
}
