/*
 * Shows a news button with a reminder icon for entries newer than the one the player last opened.
 * Start hides the button while the saved FA2LinkID is zero, and ReadURL sends a time-stamped,
 * MD5-signed request that expects a reply of the form id,link. OnRelease opens the link only if it
 * is an absolute http or https address. It then saves the id, so the reminder stays off until a
 * larger id arrives.
 */
using UnityEngine;
using System;
using System.Collections;

public class NewAdsButton : MonoBehaviour {

	public UIButton buttoncollider;
	public GameObject MainIcon;
	public GameObject RemindIcon;
	private int NewUpdate = 0;
	public static string WebURL = "http://fso.game.example/api/fso2.php";
	//消息的網址：環境變數 NEWS_URL，沒有則是本機
	public static string TestURL = Environment.GetEnvironmentVariable("NEWS_URL") ?? "http://localhost/fso_web/api/fso2.php";
	private string md5key = "YOUR_NEWS_MD5_KEY";
	private string LinkURL = string.Empty;
	
	void Start ()
	{
		if(SystemData.FA2LinkID == 0)
		{
			buttoncollider.enabled = false;
			MainIcon.SetActive(false);
		}
		RemindIcon.SetActive(false);
		StartCoroutine(ReadURL());
	}
	
	public IEnumerator ReadURL()
	{
		string Stime = OpenGiftWeb.getStingTime();
		string link = TestURL+"?time="+Stime+"&key="+OpenGiftWeb.md5(md5key+Stime);
		WWW web = new WWW(link);
		yield return web;
		if(web.error != null)
		{
		}
		else
		{
			string ans = web.text;
			int point = ans.IndexOf(",");
			NewUpdate = int.Parse(ans.Substring(0, point));
			LinkURL = ans.Substring(point+1);
			// A first-time player (saved id 0) gets the hidden button enabled again here;
			// otherwise only the reminder icon is shown.
			if(NewUpdate > SystemData.FA2LinkID)
			{
				//且等於0，表示第一次，沒按過
				if(SystemData.FA2LinkID == 0)
				{
					buttoncollider.enabled = true;
					MainIcon.SetActive(true);
				}
				RemindIcon.SetActive(true);
			}
		}
	}
	
	public void OnRelease()
	{
		Debug.Log("testButton");
		if(LinkURL.Length > 0 && IsWebLink(LinkURL))
		{
			Application.OpenURL(LinkURL);
			SystemData.FA2LinkID = NewUpdate;
			SystemData.SaveSystemOption();
			RemindIcon.SetActive(false);
		}
	}
	
	private static bool IsWebLink(string url)
	{
		Uri uri;
		if(!Uri.TryCreate(url, UriKind.Absolute, out uri))
			return false;
		return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
	}
}
