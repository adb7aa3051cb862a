/*
 * Skips the story by loading the first chapter through LevelLoader.
 */
using UnityEngine;

public class SkipTutorialButton : MonoBehaviour
{
    public void SkipStory()
    {
        LevelLoader.instance.Load_FirstChapter();
    }
}
