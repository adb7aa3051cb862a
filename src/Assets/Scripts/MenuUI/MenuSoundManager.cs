/*
 * Plays menu sound effects and background music through a static instance, which Awake sets and
 * OnDestroy clears. LoadSound enables the listener, loads each child MenuSound clip and loads the
 * music named by musicName. ReleaseSound drops the clips, stops the music and disables the
 * listener, so LoadSound must run again before playback.
 */
using UnityEngine;

public class MenuSoundManager : MonoBehaviour {
	public static MenuSoundManager instance = null;
	public MenuSound[] sounds = null;
	
	public AudioSource audioSource;

	public AudioSource musicAudioSource;
	public AudioListener listener;
	
	public string musicName;

	private void OnDestroy() {
		instance = null;
	}
	
	private void Awake() {
		instance = this;
		if(audioSource == null) {
			audioSource = GetComponent<AudioSource>();
		}
		sounds = GetComponentsInChildren<MenuSound>();
		
		LoadSound();
	}
 
	public void LoadSound() {
		if(!listener.enabled) {
			listener.enabled = true;
		}
		
		for(int i = 0 ; i < sounds.Length ; i++) {
			sounds[i].LoadSound();
		}
		
		if(musicAudioSource.clip == null) {
			musicAudioSource.clip = Resources.Load("GameSound/LevelBGM/" + musicName, typeof(AudioClip)) as AudioClip; 
			if(!musicAudioSource.enabled) {
				musicAudioSource.enabled = true;
			}
		}
			
		if(!musicAudioSource.enabled) {
			musicAudioSource.enabled = true;
		}
	}
	public void ReleaseSound() {
		for(int i = 0 ; i < sounds.Length ; i++) {
			sounds[i].ReleaseSound();
		}
		
		musicAudioSource.Stop();
		musicAudioSource.enabled = false;
		if(VersionControl.Use50MBVersion) {
		}
		musicAudioSource.enabled = false;
		listener.enabled = false;
	}
	
	public void PlayMenuSound(MenuSoundType soundType) {
		// Effects stay silent while the sound setting is off, and music stays silent while the BGM
		// setting is off.
		if(!SystemData.isSoundEnable) {
			return ;	
		}
		
		for(int i = 0 ; i < sounds.Length ; i++) {
			if(sounds[i].type == soundType)
			{
				
				// Only the first sound of the requested type plays. Clicks use PlayOneShot so they
				// can overlap, while other types replace the current clip and restart playback.
				if(sounds[i].type == MenuSoundType.click)
				{
					audioSource.PlayOneShot(sounds[i].soundClip);
				}
				else 
				{
					if(audioSource.isPlaying) {
						audioSource.Stop();
					}
					audioSource.clip = sounds[i].soundClip;
					audioSource.Play();
				}
				
				break;
			}
		}
	}
	
	public void PlayCustomSound(AudioClip soundClip) {
		if(!SystemData.isSoundEnable) {
			return ;	
		}
		
		audioSource.PlayOneShot(soundClip);
	}
	
	public void PlayBackgroundMusic() {
		if(!SystemData.isBGMEnable) {
			return ;
		}
		
		// Music starts two seconds after the call.
		musicAudioSource.PlayDelayed(2f);
	}
	
	public void StopBackgroundMusic() {
		musicAudioSource.Stop();
	}
}
