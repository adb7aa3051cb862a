/*
 * Game-over screen: on Action it hides the retry-cash element and fades out the level music, then,
 * after a delay, starts the clip named BGMName loaded from Resources.
 */
using UnityEngine;
using System.Collections;

public class GUIGameOver : GUIDefault
{
    public Transform RetryCash;
    public string BGMName = "ME0013";
    public float BGMFadeTime = 1;
    public float NextBGMStartTime = 1.5f;
    public float GrayBackZ = 0.2910271f;
    public override void Action(CharaControl data)
    {
        RetryCash.gameObject.SetActive(false);
        StartCoroutine(FadeBGM());
    }

    IEnumerator FadeBGM()
    {
        AudioClip temp = Resources.Load("GameSound/LevelBGM/" + BGMName, typeof(AudioClip)) as AudioClip;
        // If the clip fails to load, nothing happens and the current music keeps playing at its
        // volume.
        if (temp != null)
        {
            float vol = 1;
            while (vol > 0)
            {
                vol -= Time.deltaTime / BGMFadeTime;
                PlayerStartPosition.SetBGMVolume(vol);
                yield return new WaitForEndOfFrame();
            }
            PlayerStartPosition.SetBGMVolume(0);
            // Extra wait so the new track starts NextBGMStartTime seconds after the fade begins;
            // e.g. a 1-second fade and 1.5 start time add 0.5 seconds.
            if (NextBGMStartTime > BGMFadeTime)
            {
                yield return new WaitForSeconds(NextBGMStartTime - BGMFadeTime);
            }
            PlayerStartPosition.SetBGMVolume(1);
            PlayerStartPosition.SetBGM(temp);
        }
    }

    public override void SetGUISize()
    {
        return;
    }
}
