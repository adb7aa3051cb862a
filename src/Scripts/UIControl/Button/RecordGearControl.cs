/*
 * Deactivates Gears whenever a save slot is already selected, meaning curSaveFileID is not -1.
 */
using UnityEngine;

public class RecordGearControl : MonoBehaviour
{
	public GameObject Gears;

	private void Awake()
	{
		if (PlayerData.curSaveFileID != -1)
		{
			Gears.SetActive(false);
		}
	}
}
