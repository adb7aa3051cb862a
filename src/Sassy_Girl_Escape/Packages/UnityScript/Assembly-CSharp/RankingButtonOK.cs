/*
 * On release, records that the ranking was posted, opens a review page, saves the options so the
 * flag persists, and hides the page.
 */
using UnityEngine;

public class RankingButtonOK : MonoBehaviour {

	public GameObject RankingPage;
	public void OnRelease()
	{

		SystemData.isPostedRanking = true;//登録済にする

		string appURL = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/" +
			"viewContentsUserReviews?id=APP_ID_PLACEHOLDER&pageNumber=0&sortOrdering=1&type=Purple+Software&mt=8";

		Application.OpenURL(appURL);
		SystemData.SaveSystemOption();
		RankingPage.SetActive(false);
	}
}
