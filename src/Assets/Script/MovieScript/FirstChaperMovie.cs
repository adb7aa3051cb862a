/*
 * Runs a chapter's opening and ending movies around gameplay. Start waits for level loading, finds
 * the story managers on the first and last map areas and plays the opening clips. When those end,
 * the movie camera fades in and hands control to the game. Update watches the story end manager
 * and, near its last clip, fades out and plays the ending clips, after which the menu loads.
 */
using UnityEngine;
using System.Collections;

// first chapter opening / ending movie
public class FirstChaperMovie : MonoBehaviour {
	public MovieClip[] opClipsPrefab = new MovieClip[]{};
	public MovieClip[] edClipsPrefab = new MovieClip[]{};
	public MoviePlayer moviePlayer;
	public MovieCamera movieCamera;
	public Camera uiCamera;
	public Camera subTitleCam;

	// Story manager
	[HideInInspector]
	public StoryStartManager storyStart = null;
	[HideInInspector]
	public StoryEndManager storyEnd = null;
	
	private bool booEDPlaying = false;
	private bool booIsCheckingED = false;
	
	// is checking ending 
	public bool IsCheckingED { get { return booIsCheckingED; } }
	public bool IsEDPlaying{ get { return booEDPlaying; } }
	IEnumerator Start () {
		// retry load game
		if(StartGame.RetryStart != -1) {
			// On a retry the movie is skipped: the cameras and fade cube are turned off and the
			// component disables itself, so Update never runs.
			uiCamera.enabled = false;
			subTitleCam.enabled = false;
			movieCamera.enabled = false;
			movieCamera.fadeCube.SetActive(false);
			enabled = false;
			
			yield break;
		}
		
		
		while(LevelLoader.instance != null && LevelLoader.instance.LoadingValue != 1.0f) {
			yield return 0;
		}
		
		
		LevelLoader.instance.isRuningChapterOpenMovie = true;
		if(MapData.Areas != null && MapData.Areas.Length > 0 && MapData.Areas[0] != null) {
			storyStart = MapData.Areas[0].GetComponent<StoryStartManager>();
			storyEnd = MapData.Areas[MapData.Areas.Length - 1].GetComponent<StoryEndManager>();
		}
		
		// SetEndEvent also points the skip button at EndOPEvent, so skipping and finishing the
		// opening take the same path.
		moviePlayer.SetEndEvent(EndOPEvent);
		moviePlayer.Play(opClipsPrefab);
        ButtonSkip.Instance.MyGameObject.SetActive(false);
	}
	
	private void Update() {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			SkipCurrentMovie();
			return ;
		}

		// if is not first chapter
		if(edClipsPrefab.Length == 0)
			return ;

		// if is not ending clip
		if(storyEnd != null && storyEnd.ClipNow == storyEnd.Clips.Length-2)
		{
			// check end chapter movie
			LevelLoader.instance.isRuningChapterOpenMovie = false;
			// The ending begins when the story end manager reaches its second-to-last clip, for
			// example clip 4 of 6. When time runs faster than normal, the ending is dropped and
			// the menu loads at once.
			LevelLoader.instance.isRuningChapterEndMovie = true;
			if(Time.timeScale > 1.0f ) {
				EndEDEvent();
				enabled = false;
				return ;
			}
			
			GUIDialog.DisableAllString();
			movieCamera.GetCamera.enabled = true;
			subTitleCam.enabled = true;
			if(uiCamera != null)
				uiCamera.gameObject.SetActive(true);

            booEDPlaying = true;
            // Ending clips start only in GameFadeOutEvent, after the fade reaches full opacity.
            // Update then disables itself, so this runs once.
            movieCamera.fadeOutEvent = new MovieCamera.FadeOutEvent(GameFadeOutEvent);
			StartCoroutine( movieCamera.FadeOut() );

			enabled = false;
		}
	}

	// if skip, skip all 
	public void SkipCurrentMovie() {
		if(uiCamera != null)
			uiCamera.gameObject.SetActive(false);
		subTitleCam.enabled = false;
		movieCamera.GetCamera.enabled = false;
		ButtonSkip.Instance.MyGameObject.SetActive(true);
		
		// Before the ending plays, skipping stops the opening and shows the story start manager's
		// opening clip. During the ending, skipping goes straight to the menu.
		if(booEDPlaying == false) {
			
			if(moviePlayer.IsEnd == false) {
				moviePlayer.Stop();
			}
			
			if(storyStart != null) {
				storyStart.ShowClipOP();
			}
			booIsCheckingED = true;
		}
		else if(booEDPlaying) {
			EndEDEvent();
		}
	}

	// opening movie event
	private void EndOPEvent() {
        subTitleCam.enabled = false;
		if(uiCamera != null)
			uiCamera.gameObject.SetActive(false);
		opClipsPrefab = null;
        ButtonSkip.Instance.MyGameObject.SetActive(true);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		movieCamera.fadeInEvent = GameFadeInEvent;
		StartCoroutine( movieCamera.FadeIn() );
	}
	// ending movie event
	private void EndEDEvent() {
		Time.timeScale = 1.0f;
        edClipsPrefab = null;
        if (LevelLoader.instance != null)
        {
			LevelLoader.instance.Load_Menu();
        }
	}
	
	// Start game
	private void GameFadeInEvent()
	{
        movieCamera.GetCamera.enabled = false;
        movieCamera.fadeInEvent = null;
		booIsCheckingED = true;
	}
	// Start ending movie
	private void GameFadeOutEvent()
	{
		moviePlayer.SetEndEvent(EndEDEvent);
		moviePlayer.Play(edClipsPrefab);
        ButtonSkip.Instance.MyGameObject.SetActive(false);
	}

}
