/*
 * Hides both the ranking page and this button at Start and keeps a static instance; releasing the
 * button shows the page.
 */
using UnityEngine;

public class RankingButtonOpen : MonoBehaviour {

	public SpriteText[] RankingStrings = new SpriteText[2];

	public static RankingButtonOpen instance;
	public GameObject RankingPage;
	void Start()
	{
		instance = this;

		RankingPage.SetActive(false);//隠す
		this.gameObject.SetActive(false); //起動時は隠す
	}
	public void OnRelease()
	{
		RankingPage.SetActive(true);
	}
}
