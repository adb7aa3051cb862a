/*
 * Scene singleton that loads AudioClips from Resources for good-guy and bad-guy tables. It uses
 * the same ID = Num/100, index = Num%100 split and the same first-match search as the icon lookup.
 * It returns null for no instance, a negative index, an unknown ID, an out-of-range index or a
 * missing clip.
 */
using UnityEngine;

public class GetSound : MonoBehaviour {
	public IconList[] GoodGuySound = new IconList[0];
	public IconList[] BadGuySound = new IconList[0];
	private static GetSound control = null;
	void Awake(){
		control = this;
	}
	
	public static AudioClip GetGoodGuySound(int Num){
		return GetGoodGuySound(Num/100, Num%100);
	}
	
	public static AudioClip GetGoodGuySound(int ID, int Num){
		// The single-argument form can produce a negative index: -1 gives ID 0 and index -1 under
		// C# division, which is rejected here.
		if(control == null || Num < 0){
			return null;
		}
		for(int i = 0; i < control.GoodGuySound.Length; i++){
			if(control.GoodGuySound[i].ID == ID){
				if(control.GoodGuySound[i].Icons.Length <= Num) return null;
				return Resources.Load(control.GoodGuySound[i].path + control.GoodGuySound[i].Icons[Num], typeof(AudioClip)) as AudioClip;
			}
		}
		return null;
	}
	
	public static AudioClip GetBadGuySound(int Num){
		return GetBadGuySound(Num/100, Num%100);
	}
	
	public static AudioClip GetBadGuySound(int ID, int Num){
		if(control == null || Num < 0){
			return null;
		}
		for(int i = 0; i < control.BadGuySound.Length; i++){
			if(control.BadGuySound[i].ID == ID){
				if(control.BadGuySound[i].Icons.Length <= Num) 	return null;
				return Resources.Load(control.BadGuySound[i].path + control.BadGuySound[i].Icons[Num], typeof(AudioClip)) as AudioClip;
			}
		}
		return null;
	}
	
	void OnDestroy(){
		control = null;
	}
}
