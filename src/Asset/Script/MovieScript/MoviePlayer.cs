using UnityEngine;

// movie player
public class MoviePlayer : MonoBehaviour {
	// end of movie event
	public EventButton.MyEvent endEvent = null;
	// movie camera
	public MovieCamera movieCam = null;
	// subtitle mover
	public SubtilteMover subTitle = null;
	// skip button
	public EventButton skipButton = null;
	
	
	private  MovieClip[] movieClipsPrefab = null;
	private MovieClip curClip = null;
	
	// current clip index
	private int intClipIndex = 0;
	// is end of movie
	public bool IsEnd { get { if(movieClipsPrefab == null) { return true; } return (intClipIndex >= movieClipsPrefab.Length); } }
	
	private void OnDestroy() {
		endEvent = null;
		movieClipsPrefab = null;
	}
	
	private void Awake() {
		AudioSource bgm = transform.parent.GetComponent<AudioSource>();
		if(bgm != null) {
			if(SystemData.isBGMEnable) {
				if(bgm.clip == null && VersionControl.Use50MBVersion) {
					bgm.clip = Resources.Load("GameSound/LevelBGM/ME0091", typeof(AudioClip)) as AudioClip; 
				}
				bgm.Play();
			}
			else {
				bgm.Stop();
			}
		}
	}
	
	private void ChangeClipEvent() {
		Destroy(curClip.gameObject);
		intClipIndex++;
		
		// continue playing next clip
		if(intClipIndex < movieClipsPrefab.Length)
		{
			PlayNextClip();
		}
		// end of movie
		else
		{
			if(endEvent != null)
			{
				endEvent();
			}
		}
	}
	
	// set end event
	public void SetEndEvent(EventButton.MyEvent myEvent) {
		// set skip event
		if(skipButton != null) {
			skipButton.myEvent = myEvent;
		}
		endEvent = myEvent;
	}
	
	// play movie
	public void Play(MovieClip[] clipsPrefab) {
        movieClipsPrefab = clipsPrefab;
        intClipIndex = 0;
		
		PlayNextClip();
	}
	// stop clip action
	public void Stop() {
		if(curClip != null) {
			Destroy(curClip.gameObject);
		}
		// stop subtitle
		subTitle.Stop();
		intClipIndex = movieClipsPrefab.Length;
	}
	
	// play next cut
	private void PlayNextClip() {
		// clone
		curClip = Instantiate(movieClipsPrefab[intClipIndex], movieClipsPrefab[intClipIndex].transform.position, Quaternion.identity) as MovieClip;
		// change event
		curClip.completeEvent = ChangeClipEvent;
		curClip.Action(movieCam, subTitle);
	}
}
