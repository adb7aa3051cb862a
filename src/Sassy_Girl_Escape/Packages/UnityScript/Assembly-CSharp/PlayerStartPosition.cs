/*
 * Gives static access to the last-awakened placement and music object. Awake registers the
 * instance and its AudioSource. The position methods add per-character offsets from playerPosition
 * to a given center, and the BGM methods drive that AudioSource. OnDestroy clears both statics;
 * afterwards the BGM calls do nothing, while the position calls still need a live instance.
 */
using UnityEngine;

public class PlayerStartPosition : MonoBehaviour
{

    private static PlayerStartPosition controller;
    public static AudioSource BGMPlayer;
    public Vector3[] playerPosition = new Vector3[4];

    // Use this for initialization
    void Awake()
    {
        controller = this;
        BGMPlayer = controller.GetComponent<AudioSource>();
        // Falls back to a bundled clip only when none is assigned.
        if (BGMPlayer.clip == null)
            BGMPlayer.clip = Resources.Load("GameSound/LevelBGM/ME0091",typeof(AudioClip)) as AudioClip;
    }

    public static void SetPlayerPosition(int num, Vector3 center)
    {
        //num 0:right 1:side 2:back 3:front
        ChaData.charaControls[num].trans.position = center + controller.playerPosition[num];
    }

    /// <summary>
    /// playerPosition needs at least as many entries as there are characters; it defaults to four.
    /// </summary>
    public static void SetPlayerPosition(Vector3 center)
    {
        //num 0:right 1:side 2:back 3:front
        for (int s = 0; s < ChaData.charaControls.Length;s++)
            ChaData.charaControls[s].trans.position = center + controller.playerPosition[s];
    }
    
    public static Vector3 GetPlayerPosition(int num ,Vector3 center)
    {
        //num 0:right 1:side 2:back 3:front
        return center + controller.playerPosition[num];
    }


    public static void SetBGM(AudioClip clip)
    {
        // The null guard turns the call into a no-op before Awake or after OnDestroy.
        if (BGMPlayer == null)
            return;

        BGMPlayer.clip = clip;
        if (SystemData.isBGMEnable)
            BGMPlayer.Play();
    }

    public static void SetBGMVolume(float vol)
    {
        if (BGMPlayer == null)
            return;

        BGMPlayer.volume = vol;
    }

    public static void BGMEnable(bool act)
    {
        if (BGMPlayer == null)
            return;

        // Plays only when music is enabled in the settings and the caller asks for it; otherwise
        // stops.
        if(SystemData.isBGMEnable && act)
            BGMPlayer.Play();
        else
            BGMPlayer.Stop();
            
    }

    void OnDestroy()
    {
        BGMPlayer = null;
        controller = null;
    }
}
