/*
 * Scene singleton that turns encoded numbers into Textures loaded from Resources. Four IconList
 * tables filled in the inspector are searched the same way: the single-argument form splits Num
 * into table ID (Num/100) and icon index (Num%100). The first entry whose ID matches then loads
 * path + Icons[index]. Every lookup returns null when no instance is registered, the ID is
 * unknown, the index is past the end, or the asset is missing or is not a Texture. Awake registers
 * the instance and moves it to the scene root, and OnDestroy clears the registration.
 */
using UnityEngine;

public class GetIcon : MonoBehaviour {
	public IconList[] PCIcon = new IconList[0];
	public IconList[] SkillIcon = new IconList[0];
	public IconList[] EquipIcon = new IconList[0];
	public IconList[] TreasureIcon = new IconList[0];
	
	private static GetIcon control = null;
	void Awake(){
		control = this;
		transform.parent = null;
	}
	
	public static Texture GetPCIcon(int Num){
		// Example: 1203 becomes ID 12 and index 3; because of the split, the encoded form can
		// reach indices 0..99 only.
		return GetPCIcon(Num/100, Num%100);
	}
	
	public static Texture GetPCIcon(int ID, int Num){
		if(control == null){
			return null;
		}
		for(int i = 0; i < control.PCIcon.Length; i++){
			if(control.PCIcon[i].ID == ID){
				// Only the first entry with a matching ID is considered; an index past its Icons
				// returns null rather than trying another entry.
				if(control.PCIcon[i].Icons.Length <= Num) return null;
				return Resources.Load(control.PCIcon[i].path + control.PCIcon[i].Icons[Num], typeof(Texture)) as Texture;
			}
		}
		return null;
	}
	
	public static Texture GetSkillIcon(int Num){
		return GetSkillIcon(Num/100, Num%100);
	}
	
	public static Texture GetSkillIcon(int ID, int Num){
		if(control == null){
			return null;
		}
		for(int i = 0; i < control.SkillIcon.Length; i++){
			if(control.SkillIcon[i].ID == ID){
				if(control.SkillIcon[i].Icons.Length <= Num) return null;
				return Resources.Load(control.SkillIcon[i].path + control.SkillIcon[i].Icons[Num], typeof(Texture)) as Texture;
			}
		}
		return null;
	}
	
	public static Texture GetEquipIcon(int Num){
		return GetEquipIcon(Num/100, Num%100);
	}
	
	public static Texture GetEquipIcon(int ID, int Num){
		if(control == null){
			return null;
		}
		for(int i = 0; i < control.EquipIcon.Length; i++){
			if(control.EquipIcon[i].ID == ID){
				if(control.EquipIcon[i].Icons.Length <= Num) return null;
				return Resources.Load(control.EquipIcon[i].path + control.EquipIcon[i].Icons[Num], typeof(Texture)) as Texture;
			}
		}
		return null;
	}
	
	public static Texture GetTreasureIcon(int Num){
		return GetTreasureIcon(Num/100, Num%100);
	}
	
	public static Texture GetTreasureIcon(int ID, int Num){
		if(control == null){
			return null;
		}
		for(int i = 0; i < control.TreasureIcon.Length; i++){
			if(control.TreasureIcon[i].ID == ID){
				if(control.TreasureIcon[i].Icons.Length <= Num) return null;
				return Resources.Load(control.TreasureIcon[i].path + control.TreasureIcon[i].Icons[Num], typeof(Texture)) as Texture;
			}
		}
		return null;
	}
	
	void OnDestroy(){
		// Once cleared, every static lookup returns null until another instance wakes.
		control = null;
	}
}
