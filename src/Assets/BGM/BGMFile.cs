/*
 * Pairs an audio clip with the name used to look it up.
 */
using UnityEngine;

public class BGMFile : MonoBehaviour
{
	public AudioClip BGM=null;
	public string BGMName=string.Empty;
}
