/*
 * A button handler that hides the assigned ranking page on release.
 */
using UnityEngine;

public class RankingButtonCancel : MonoBehaviour {

	public GameObject RankingPage;
	public void OnRelease()
	{
		RankingPage.SetActive(false);
	}
}
