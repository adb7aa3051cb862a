/*
 * Reuses the opening movie but loads the menu when it ends.
 */
using UnityEngine;

// Ending Movie
public class EndingMovie : OpeningMovie{
	protected override void EndMovieEvent()
	{
        if (LevelLoader.instance != null)
        {
			LevelLoader.instance.Load_Menu();
        }
	}
}
