/*
 * Passes a skip request on to the chapter movie, if one is set.
 */
using UnityEngine;

// cutscene skipping
public class FCMovieSkipper : MonoBehaviour {
    public FirstChaperMovie fcMovie;

    public void SkipStory() {
        if (fcMovie != null) {
            fcMovie.SkipCurrentMovie();
        }
    }
}
