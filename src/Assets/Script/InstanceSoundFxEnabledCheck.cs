/*
 * Removes the object's AudioSource on Start when sound is turned off.
 */
using UnityEngine;

public class InstanceSoundFxEnabledCheck : MonoBehaviour 
{
	void Start()
	{
        if (!SystemData.isSoundEnable && audio)
        {
            Destroy(audio);
        }
	}
}
