/*
 * Singleton lookup for weapon prefabs. It loads WeaponPath joined with the entry for an ID, for
 * example "Weapons/" and "Sword" give "Weapons/Sword". It returns null when there is no instance,
 * the ID is out of range or the entry is empty.
 */
using UnityEngine;

public class WeaponModelListStr : MonoBehaviour {

	/// <summary>
	/// The prefix is joined directly to each entry, so any separator must be part of it.
	/// </summary>
	public string WeaponPath;
	public static WeaponModelListStr control;

	public string [] ModelList = new string[33];
	void Awake(){
		control = this;
	}
	public static GameObject GetModel(int ID) {
		if (control == null || ID < 0 || ID >= control.ModelList.Length || control.ModelList [ID].Length <= 0) {
			return null;
		} else {
			return Resources.Load(control.WeaponPath+control.ModelList [ID], typeof(GameObject)) as GameObject;
		}
	}
	public static Transform GetTransform(int ID){
		if (control == null || ID < 0 || ID >= control.ModelList.Length || control.ModelList [ID].Length <= 0) {
			return null;
		} else {
			return (Resources.Load(control.WeaponPath+control.ModelList [ID], typeof(GameObject)) as GameObject).transform;
		}
	}
	public static void Destroy(){
		if (control != null) {
			Destroy(control.gameObject);
			control = null;
		}
	}
}
