/*
 * On press, opens one of three configurable URLs chosen by VersionControl.VersionType 0, 1 or 2,
 * and does nothing for other types. For type 0 with UseMuneris on, it first requests a login and
 * opens the URL only once the user is logged in.
 */
using UnityEngine;

public class WebSiteButton : BaseButton
{
	public string webHttp = "http://www.google.com.tw/";

	public string webHttpJapan = "http://www.google.com.tw/";

	public string webHttpChina = "http://www.google.com.tw/";

	public override void ProcessInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			switch (VersionControl.VersionType)
			{
			case 0:
				if (VersionControl.UseMuneris)
				{
					if (!Muneris.Facebook.Facebook.IsLoggedIn())
					{
						Muneris.Facebook.Facebook.LoginForRead();
					}
					else
					{
						Application.OpenURL(webHttp);
					}
				}
				else
				{
					Application.OpenURL(webHttp);
				}
				break;
			case 2:
				Application.OpenURL(webHttpChina);
				break;
			case 1:
				Application.OpenURL(webHttpJapan);
				break;
			}
		}
	}
}
