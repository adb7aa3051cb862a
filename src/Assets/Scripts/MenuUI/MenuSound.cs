using UnityEngine;

// Menu Sound Entry
public class MenuSound : MonoBehaviour {
	// Sound resource file name
	public string soundName;
	// Sound type
	public MenuSoundType type;
	// Sound resource
	[HideInInspector]
	public AudioClip soundClip = null;
	
	// load sound resource
	public void LoadSound() {
		if(soundClip == null) {
			soundClip = Resources.Load("GameSound/MenuSound/"+soundName, typeof(AudioClip)) as AudioClip;
		}
	}
	// release sound resource
	public void ReleaseSound() {
		soundClip = null;
	}
}
