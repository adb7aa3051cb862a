/*
 * Plays the Japanese clip set when the current language is Japanese and the common set otherwise,
 * then loads the tutorial game when playback ends.
 */
using UnityEngine;

public class OpeningMovie : MonoBehaviour {
	public MovieClip[] commonClipsPrefab;
	public MovieClip[] japaneseClipsPrefab;

	public MoviePlayer moviePlayer;
	

	void Start () 
	{
		moviePlayer.SetEndEvent(EndMovieEvent);
		
		if(LanguageManager.instance != null && 
			LanguageManager.instance.CurLanguage == LanguageManager.Language.Japanese)
		{
			moviePlayer.Play(japaneseClipsPrefab);
		}
		else
		{
			moviePlayer.Play(commonClipsPrefab);
		}
		
		enabled = false;
	}
	
	protected virtual void EndMovieEvent()
	{
		if(LevelLoader.instance != null)
			LevelLoader.instance.Load_TutorialGame();	
	}
}
