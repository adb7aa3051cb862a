/*
 * Plays clip num once through the required AudioSource, unless sound is off, num is out of range
 * or the slot is empty.
 */
using UnityEngine;

/// <summary>
/// 角色音效：0移動、1攻擊、2爆擊、3受擊、4死亡、5轉職
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ChaSoundController : MonoBehaviour
{
	public AudioClip[] Sound = new AudioClip[6];

	public void Play(int num)
	{
		if (!SystemData.isSoundEnable || num < 0 || num >= Sound.Length || Sound[num] == null)
			return;
		audio.PlayOneShot(Sound[num]);
	}
}
